// Stand-in for Unity's prefab and scene assets: a prefab load or a scene load builds the objects from the
// game's own classes. A prefab is a GameObject named like the prefab holding the game's MonoBehaviour of
// that name; a scene is a root object holding its game component. Where that is not enough, the table below
// says which components (game or engine, by simple name) sit on the root ("" key) and on named children;
// a child name written "!Name" starts inactive, as a part the game's code shows itself (SetActive(true)) when it needs it.
// Then every unset serialized field (public or [SerializeField]) of the game's components whose type is
// GameObject or a Component becomes a blank child named like the field, holding that component and filled
// the same way (at most 6 deep; a type already being filled up the chain is left null); arrays and lists
// of them get 3 blank elements named field + index (as many as the counts table says, or a layout's count before "Card",
// as Ally5CardParent's 5; one whose elements from 0 the table names, as many as it names). A blank lies in a box of its
// own where the game shows it through its parent, or in the owner's field that holds it (named like it + "Container",
// + "Layout", + "Parent" or + "Mask", a label XBtnName's button XBtn, or as the holders table says). Abstract types get a child only when their assembly has
// exactly one concrete kind of them, or the kinds table below names one for that field. Animators get the clips the game
// plays, triggers or measures, and a game grid of a scroll view its ScrollRect. Null serialized plain values are made as Unity makes them ([Serializable]
// classes new, arrays and lists of other things empty). A blank child made for a Text field also gets an Outline (the game
// reads Text.GetComponent<Outline>()). An unset serialized TextAsset field gets the text file named like the field
// at the top of Resources, when there is one (game_config.client_config_json). The engine's own components are not filled.
// A prefab template is neither a live root nor awake, as a Unity prefab asset; Instantiate copies and wakes it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace UnityEngine {
    public static class Prefabs {
        // Prefab name (the path's last name; "Parent/Folder/*" stands for every prefab in that folder) or scene name
        // -> "path: Type Type; ...", path "" being the root (named like the prefab or scene).
        static readonly Dictionary<string, string> s_Prefabs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) {
            // The title's log-in parts lie in the containers TitleController hides (each button's label on its button).
            { "TitleScene", ": TitleController; TitleUI/DevelopLoginContainer/AccountInput: ; TitleUI/DevelopLoginContainer/PasswordInput: ;"
                + " TitleUI/DevelopLoginContainer/LoginBtn: ; TitleUI/SdkLoginContainer/GuestLoginBtn: ; TitleUI/SdkLoginContainer/FBLoginBtn: ;"
                + " TitleUI/SdkLoginContainer/WXLoginBtn: ; TitleUI/SdkLoginContainer/QQLoginBtn: ; TitleUI/TitleContainer/ProductName: ;"
                + " TitleUI/NicknameContainer/NicknameInputText: ; TitleUI/NicknameContainer/NicknameInput: ; TitleUI/NicknameContainer/NicknameBtn: " },
            { "LoadingScene", ": LoadingController" },
            // The gems lie under the gem dragger, which gets their drags (in the battle's Container, as all its parts).
            { "BattleScene", ": BattleController; BattleUI/Container/GemDragger/GemParent: RectTransform" },
            // CityScene.Initialize adds the CityScene component itself; the city is kept while a battle is loaded.
            // Its main buttons (no field holds them) lie in the city's Container, which a full-screen panel hides: ShopBtn/MainBtn ...
            { "CityScene", ": DontDestroyOnLoaded CityController; CityUI/Container/MapBtn: BattleButton; CityUI/Container/CardBtn: CardButton;"
                + " CityUI/Container/SummonBtn: SummonButton; CityUI/Container/CardUpBtn: CardUpButton; CityUI/Container/ShopBtn: ShopButton;"
                + " CityUI/Container/GuildBtn: GuildButton; CityUI/Container/CollectionBtn: CollectionButton; CityUI/Container/EssenceBtn: EssenceButton;"
                + " CityUI/Container/StorageBtn: StorageButton; CityUI/Container/ScrollFusionBtn: ScrollFusionButton; CityUI/Container/CardFusionBtn: CardFusionButton;"
                + " CityUI/Container/QuestBtn: QuestButton NewbieIndicatorPointMainButton; CityUI/Container/DoubleExp: DoubleExp" },
            { "Battle/Spell/*", ": spell_config" },
            // The collection album has a tab of TableCollection for each school (its CollectionSchool, in the values below).
            { "TableCollectionFire", ": RectTransform TableCollection" }, { "TableCollectionWater", ": RectTransform TableCollection" },
            { "TableCollectionWood", ": RectTransform TableCollection" }, { "TableCollectionLight", ": RectTransform TableCollection" },
            { "TableCollectionDark", ": RectTransform TableCollection" },
            // The fusion panel's card detail is a plain BaseCardDetail.
            { "CardFusionDetail", ": RectTransform BaseCardDetail" },
            // The dungeon has a tab of TableDungeon (and its card-used panel one of TableDungeonCardUsed) for each dungeon type (its DungeonType,
            // in the values below), each with its own floor bar.
            { "TableDungeonGiant", ": RectTransform TableDungeon" }, { "TableDungeonDragon", ": RectTransform TableDungeon" }, { "TableDungeonDeath", ": RectTransform TableDungeon" },
            { "TableDungeonMagic", ": RectTransform TableDungeon" }, { "TableDungeonFire", ": RectTransform TableDungeon" }, { "TableDungeonWater", ": RectTransform TableDungeon" },
            { "TableDungeonWood", ": RectTransform TableDungeon" }, { "TableDungeonLight", ": RectTransform TableDungeon" }, { "TableDungeonDark", ": RectTransform TableDungeon" },
            { "DungeonGiantBar", ": RectTransform DungeonBar" }, { "DungeonDragonBar", ": RectTransform DungeonBar" }, { "DungeonDeathBar", ": RectTransform DungeonBar" },
            { "DungeonMagicBar", ": RectTransform DungeonBar" }, { "DungeonFireBar", ": RectTransform DungeonBar" }, { "DungeonWaterBar", ": RectTransform DungeonBar" },
            { "DungeonWoodBar", ": RectTransform DungeonBar" }, { "DungeonLightBar", ": RectTransform DungeonBar" }, { "DungeonDarkBar", ": RectTransform DungeonBar" },
            { "TableDungeonCardUsedGiant", ": RectTransform TableDungeonCardUsed" }, { "TableDungeonCardUsedDragon", ": RectTransform TableDungeonCardUsed" }, { "TableDungeonCardUsedDeath", ": RectTransform TableDungeonCardUsed" },
            { "TableDungeonCardUsedMagic", ": RectTransform TableDungeonCardUsed" }, { "TableDungeonCardUsedFire", ": RectTransform TableDungeonCardUsed" }, { "TableDungeonCardUsedWater", ": RectTransform TableDungeonCardUsed" },
            { "TableDungeonCardUsedWood", ": RectTransform TableDungeonCardUsed" }, { "TableDungeonCardUsedLight", ": RectTransform TableDungeonCardUsed" }, { "TableDungeonCardUsedDark", ": RectTransform TableDungeonCardUsed" },
            // The newbie guide's pointer, put on the button a step points at.
            { "NewbieGuideArrow", ": RectTransform" },
            { "City/Rune/*", ": RuneStone" },
            // The arena NPCs' avatars (arena_npc.avatar_prefab_name), also the dialog NPCs' (dialog_npc.image, with its face).
            { "npc_1", ": RectTransform NpcAvatar" }, { "npc_2", ": RectTransform NpcAvatar" }, { "npc_3", ": RectTransform NpcAvatar" },
            // The map has a chapter check for each chapter of the table (chapter.json: 2); its checks are one group (on the root).
            { "PanelMap", ": Canvas GraphicRaycaster PanelMap UICheckGroup; ChapterChecks0: ; ChapterChecks1: " },
            // The chapter's clear reward preview plays its animation as the panel opens.
            { "PanelChapter", ": Canvas GraphicRaycaster PanelChapter; ClearReward: ChapterClearReward Animator" },
            { "FormationCardSlot", ": RectTransform FormationCardSlot" },
            // The battle's flutter effects hold the flutter that shows their number or name.
            { "battle_config", ": battle_config; flutter_effect_damage: FlutterDamage; flutter_effect_recovery: FlutterRecovery; flutter_effect_leech: FlutterLeech;"
                + " flutter_effect_hot: FlutterHot; flutter_effect_damage_result: FlutterDamageResult; flutter_effect_bomb: FlutterBomb; flutter_effect_dot: FlutterDot;"
                + " flutter_effect_effect_resist: FlutterEffectResist; flutter_effect_mount_buff: FlutterMountBuff; flutter_effect_mount_debuff: FlutterMountBuff;"
                + " flutter_effect_cast_spell: FlutterCastSpell; flutter_effect_trigger_spell: FlutterTriggerSpell; flutter_effect_trigger_rune_prefix: FlutterTriggerRunePrefix;"
                + " flutter_effect_reflect: FlutterReflect; flutter_effect_killed_loot_gold: FlutterKilledLoot; flutter_effect_killed_loot_diamond: FlutterKilledLoot;"
                + " flutter_effect_killed_loot_energy: FlutterKilledLoot; flutter_effect_killed_loot_ticket: FlutterKilledLoot" },
            // The battle end's results and the chapter-clear reward play their animation. Its parts start hidden; its procedures show each they use.
            // They lie in its Container, as all its parts.
            { "PanelBattleEnd", ": Canvas GraphicRaycaster PanelBattleEnd; Container/!BattleVictory: BattleEndResultCommon Animator;"
                + " Container/!BattleDefeated: BattleEndResultCommon Animator; Container/!BattleDraw: BattleEndResultCommon Animator;"
                + " Container/!WorldBossBattleVictory: BattleEndResultWorldBoss Animator; Container/!BattleClearReward: BattleEndClearReward Animator;"
                + " Container/!Background: ; Container/!BattleTime: ; Container/!SettleAnimator: ; Container/!BattleReward: ; Container/!BattleArenaScore: ;"
                + " Container/!BattleGuildDuel: ; Container/!BattleWorldBoss: ; Container/!BattleLootChest: ; Container/!BattleAgain: ; Container/!BattleAgainChapter: ;"
                + " Container/!BattleAgainDungeon: ; Container/!BattleAgainSecret: ; Container/!BattleAgainTower: " },
            // The pause panel shows a boss setting only as its toggle turns on.
            { "PanelBattlePause", ": Canvas GraphicRaycaster PanelBattlePause; !DungeonBossSetting: ; !DeathBossSetting: " },
            // A battle's card prefabs (card.default_prefab_name ...).
            { "Battle/Card/*", ": RectTransform BattleCardNormal" },
            // A boss's stacked spells: slots of a layout height in a vertical layout.
            { "BattleSpell", ": RectTransform BattleSpell; BossSpellSlotParent: RectTransform VerticalLayoutGroup" },
            { "TooltipBattleSpellSlot", ": RectTransform TooltipBattleSpellSlot LayoutElement" },
            // A card detail's spell slots are sized through their layout element.
            { "SpellSlot", ": RectTransform SpellSlot LayoutElement" },
            { "LeaderSpellSlot", ": RectTransform LeaderSpellSlot LayoutElement" },
            { "TooltipSpellSlot", ": RectTransform TooltipSpellSlot LayoutElement" }, { "TooltipLeaderSpellSlot", ": RectTransform TooltipLeaderSpellSlot LayoutElement" },
            // SummonBar and ScrollFusionBar size ScrollName's LayoutElement from ScrollNameLayout's width and layout spacing.
            { "SummonBar", ": SummonBar; ScrollNameLayout: RectTransform HorizontalLayoutGroup; ScrollNameLayout/ScrollName: Text LayoutElement" },
            { "ScrollFusionBar", ": ScrollFusionBar; ScrollNameLayout: RectTransform HorizontalLayoutGroup; ScrollNameLayout/ScrollName: Text LayoutElement" },
            // The glory and guild shop cells show goods and techs in containers (the boxes of BoughtText and MaxLevelText in them).
            { "GloryShopCell", ": GloryShopCell; " + ShopCellContainers }, { "GuildShopCell", ": GuildShopCell; " + ShopCellContainers },
            // A card cell's marks lie on its card (hidden with it in a cell with none) and show only on a card that has them.
            { "CardBagSlot", ": RectTransform CardBagSlot; CardSlot/!MainCardMark: ; CardSlot/!LockedMark: " },
            { "CardUpBagSlot", ": RectTransform CardUpBagSlot; CardSlot/!MainCardMark: ; CardSlot/!DefenseMark: ; CardSlot/!FusionMark: ; CardSlot/!LockedMark: " },
            { "CardStorageBagSlot", ": RectTransform CardStorageBagSlot; CardSlot/!MainCardMark: ; CardSlot/!DefenseMark: " },
            // The guide's mask shows at a step that asks for it.
            { "NewbieGuider", ": RectTransform NewbieGuider; !Mask: " },
            // The summon panel's locked summon button (no code shows it) starts hidden.
            { "PanelSummon", ": Canvas GraphicRaycaster PanelSummon; !SummonLockedBtn/SummonLockedBtnName: " },
            // The card-up result times itself by its own animator's clip.
            { "PanelCardUpResult", ": Canvas GraphicRaycaster PanelCardUpResult Animator" },
            // A guild member row's animator is its own: its manage clips show and hide its delete button.
            { "GuildMemberBar", ": RectTransform GuildMemberBar Animator" },
            // The settings' language and server choices are plain toggles.
            { "LanguageToggle", ": UIToggle" },
            { "ServerToggle", ": UIToggle" },
            // TableChatGeneral and TableChatGuild size ChatScroll's LayoutElement from ContentLayout's rect, less ServerNotice's height.
            { "TableChatGeneral", ": RectTransform TableChatGeneral; ContentLayout: RectTransform VerticalLayoutGroup; ChatScroll: ScrollRect LayoutElement; ServerNotice: Text LayoutElement" },
            { "TableChatGuild", ": RectTransform TableChatGuild; ContentLayout: RectTransform VerticalLayoutGroup; ChatScroll: ScrollRect LayoutElement; ServerNotice: Text LayoutElement" },
            // A chat line's system cells size their button through its layout element.
            { "GeneralChatCell", ": RectTransform GeneralChatCell; CellCardSummon/CardBtn: Button LayoutElement; CellCardEvolve/CardBtn: Button LayoutElement;"
                + " CellRuneMaxLevel/RuneBtn: Button LayoutElement; CellTower100Clear/TowerBtn: Button LayoutElement; CellSecretGain/CardPieceBtn: Button LayoutElement;"
                + " CellSecretOpen/CardPieceBtn: Button LayoutElement" },
        };
        const string ShopCellContainers = "NormalContainer/BoughtTextBox/BoughtText: ; NormalContainer/NormalCellBtn: ; TechContainer/MaxLevelTextBox/MaxLevelText: ;"
            + " TechContainer/TechCellBtn: ";
        // Fields of an abstract type with several concrete kinds: "Owner.field" (Owner the class that declares it) -> the kind its
        // blank holds, "" none (a toggle or check is in no group unless its prefab puts it in one).
        static readonly Dictionary<string, string> s_Kinds = new Dictionary<string, string> {
            { "CityUI.MiniChat", "MiniChatCity" },
            { "PanelMap.MiniChat", "MiniChatCity" },
            { "PanelGuildBattle.MiniChat", "MiniChatCity" },
            { "BattleUI.MiniChat", "MiniChatBattle" },
            { "PanelBattleEnd.BattleVictory", "BattleEndResultCommon" },
            { "PanelBattleEnd.BattleDefeated", "BattleEndResultCommon" },
            { "PanelBattleEnd.BattleDraw", "BattleEndResultCommon" },
            { "PanelBattleEnd.WorldBossBattleVictory", "BattleEndResultWorldBoss" },
            { "OpeningActivitySlot.Countdown", "LongCountdown" },
            { "DungeonSecretBar.Countdown", "LongCountdown" },
            { "ArenaNpcBar.NpcCountdown", "LongCountdown" },
            { "DoubleExp.Countdown", "LongCountdown" },
            { "UIToggle.m_Group", "" },
            { "UICheck.m_Group", "" },
        };
        // Fields the game shows and hides through their parent (X.transform.parent.gameObject.SetActive): each blank lies in a
        // box of its own, named like it + "Box" (each element of an array in one).
        static readonly HashSet<string> s_Boxed = new HashSet<string>(("QuestButton.ReceiveCount PanelBattleLootOther.OwnCount PanelShopBuyScroll.OwnCount"
            + " PanelScrollDetail.OwnCount ArenaWorldRankBar.RankTop3Mark GuildBattleRankBar.RankTop3Mark WorldBossRankBar.RankTop3Mark"
            + " GuildBattleContributionBar.RankTop3Mark RuneSetSlot.RuneCount CardRunePrefixSlot.Count CardRuneTypeSlot.Count PanelNpcDialog.LeftName"
            + " PanelNpcDialog.RightName GloryShopCell.Cost GloryShopCell.BoughtText GloryShopCell.MaxLevelText GuildShopCell.Cost GuildShopCell.BoughtText"
            + " GuildShopCell.MaxLevelText PayShopCell.Cost PayShopCell.BoughtText FormationCardSlot.LeaderIcon FormationMonsterSlot.LeaderIcon"
            + " FormationWaitCardSlot.LeaderIcon FormationAidCardSlot.LeaderIcon GuildBattleAllyFormationSlot.LeaderIcon GuildBattleEnemyFormationSlot.LeaderIcon"
            + " TableCardInfo.StarList PanelSummonResult.PerfectSummonStarList GiftItemBar.RewardIcon TableSetting.SelectServerBtn BattleCardNormal.SpellIcon"
            + " BattleEndReward.GloryReward WorldBossCheck.BossHpBar").Split(' '));
        // Fields the game hides through another field of their owner that no name links them to: "Owner.holder" -> the fields that
        // lie in the holder (a quest's rewards, a shop cell's goods and tech parts, a not ready arena NPC's countdown, a contribution
        // or card use bar's parts, a history rank's record, a filled spell or scroll slot's parts, a mana spell's potions and cost,
        // a one-mana bottle's potion and each half's, a standing enemy building's parts, an open chapter's clear marks, the city
        // avatar's parts). "*" and the fields after it: every field of the owner that no other rule places, but those named (the
        // whole screen that a full-screen panel or the NPC dialog hides: the city's but its animator, mini chat and avatar, the
        // battle's and the battle end's).
        static readonly Dictionary<string, string> s_Holders = new Dictionary<string, string> {
            { "QuestBar.QuestRewardBarContainer", "QuestRewardBarList" },
            { "GloryShopCell.NormalContainer", "RewardIcon RewardCount RuneSlotContainer CardSlot LockedMask BuyLimitedText RefreshTime BoughtTimes" },
            { "GloryShopCell.TechContainer", "TechIcon CurrentLevel" },
            { "GuildShopCell.NormalContainer", "RewardIcon RewardCount CardSlot CardPieceSlot SecretTicketSlot LockedMask BuyLimitedText RefreshTime BoughtTimes" },
            { "GuildShopCell.TechContainer", "TechIcon CurrentLevel" },
            { "ArenaNpcBar.NotReadyBtn", "CountdownText NpcCountdown" },
            { "WorldBossContributionBar.Container", CardRankBarParts },
            { "DungeonCardUsedBar.Container", CardRankBarParts },
            { "ArenaHistoryRankBar.Container", "MyRank MyArenaScore LevelSlot VictoryRateText VictoryRate DefenseRateText DefenseRate" },
            { "GuildBattleHistoryRankBar.Container", "GuildRank GuildRankRate GuildScore GuildLevelSlot VictoryRateText VictoryRate DefenseRateText DefenseRate" },
            { "WorldBossHistoryRankBar.Container", "WorldBossRank WorldBossRankRate Damage WorldBossLevelSlot" },
            { "SpellSlot.Container", "SpellIcon ManaPotionContainer Level" }, { "SpellSlot.ManaPotionContainer", "LeftManaPotionMask RightManaPotionMask ManaCost" },
            { "TooltipSpellSlot.Container", "SpellIcon ManaPotionContainer Level" },
            { "TooltipSpellSlot.ManaPotionContainer", "LeftManaPotionMask RightManaPotionMask ManaCost" },
            { "ManaBottle.Bottle", "Potion" }, { "ManaBottle.LeftBottleMask", "LeftPotion" }, { "ManaBottle.RightBottleMask", "RightPotion" },
            { "ScrollFusionMaterialSlot.Container", "ScrollIcon Count ScrollName" },
            { "ScrollFusionTargetSlot.Container", "ScrollIcon Count ScrollName" },
            { "GuildBattleBuildingSlot.Container", "ArenaNo1LevelIcon ArenaStar ExtraGuildPoint GreenHpBar YellowHpBar RedHpBar UserLevel UserName AttackedMark" },
            { "ChapterCheck.DifficultyClearMarkParent", "DifficultyClearMarkList" },
            { "CityUI.AvatarContainer", "AvatarBackground CardAvatar" }, { "CityUI.Container", "* AnimatorCtrl MiniChat AvatarContainer" },
            { "BattleUI.Container", "*" }, { "PanelBattleEnd.Container", "*" },
        };
        // A contribution or card use bar's parts (the two bars share their layout).
        const string CardRankBarParts = "CardBackground CardIcon Rank CardSchoolIcon CardName Rank1ProgressContainer Rank2And3ProgressContainer"
            + " Rank4OnwardsProgressContainer";
        // Arrays as many as the game's code and tables fill: a card's stars up to config.card_max_star (6, and rune_level_up_attr's
        // six rune stars), the perfect summon's row seven (six stars centred from its second slot); an evolve's materials as many
        // as the star it evolves from (up to 5, laid out in CardUpMaterial012 and CardUpMaterial34); an awakening's essences, main
        // and magic at three levels (6); a card's six rune slots (RS_1..RS_6) with their shine, and as many unactivated prefix
        // sets; a rune's extra attributes, one each third level up to 12 (4); a chapter battle's monsters (NORMAL_5: 5); the
        // enemy guild's buildings (guild_battle_defenser_count_max: 5); the world boss formation's battle_card_max (5) slots;
        // the guild battle formation's guides for its two rounds of three; a tower row's ten stages; the arena defense's
        // slots, PVE_ARENA_DUEL's battle_card_max (4).
        static readonly Dictionary<string, int> s_Counts = new Dictionary<string, int> {
            { "StarList", 6 }, { "MaterialStarList", 6 }, { "PerfectSummonStarList", 7 }, { "MaterialSlotList", 5 }, { "CardUpMaterial34", 2 },
            { "AwakenMaterialList", 6 }, { "EngravedRuneSlotList", 6 }, { "EngraveShineAnimator", 6 }, { "UnactivatedRunePrefixSetNames", 6 },
            { "ExtraAttrList", 4 }, { "MonsterList", 5 }, { "BuildingParents", 5 }, { "CardSlotParents", 5 }, { "CardGuideShines", 5 },
            { "AllyCardGuideShine", 6 }, { "StageSlotList", 10 }, { "FormationSlotParents", 4 },
        };
        // Serialized plain values the prefab asset sets: prefab name -> "child path: Type.field=value; ..." (an array's elements
        // joined with ",").
        static readonly Dictionary<string, string> s_Values = new Dictionary<string, string> {
            { "PanelMap", "ChapterChecks0: ChapterCheck.mChapterId=1; ChapterChecks1: ChapterCheck.mChapterId=2;"
                + string.Concat("ArenaCheck DungeonCheck TowerCheck GuildBattleCheck WorldBossCheck ChapterChecks0 ChapterChecks1".Split(' ').Select(n => " " + n + ": UICheck.m_Group=@;")) },
            { "TableCollectionFire", ": TableCollection.CollectionSchool=SCH_FIRE" }, { "TableCollectionWater", ": TableCollection.CollectionSchool=SCH_WATER" },
            { "TableCollectionWood", ": TableCollection.CollectionSchool=SCH_WOOD" }, { "TableCollectionLight", ": TableCollection.CollectionSchool=SCH_LIGHT" },
            { "TableCollectionDark", ": TableCollection.CollectionSchool=SCH_DARK" },
            { "TableDungeonGiant", ": TableDungeon.DungeonType=D_GIANT" }, { "TableDungeonDragon", ": TableDungeon.DungeonType=D_DRAGON" }, { "TableDungeonDeath", ": TableDungeon.DungeonType=D_DEATH" },
            { "TableDungeonMagic", ": TableDungeon.DungeonType=D_MAGIC" }, { "TableDungeonFire", ": TableDungeon.DungeonType=D_FIRE" }, { "TableDungeonWater", ": TableDungeon.DungeonType=D_WATER" },
            { "TableDungeonWood", ": TableDungeon.DungeonType=D_WOOD" }, { "TableDungeonLight", ": TableDungeon.DungeonType=D_LIGHT" }, { "TableDungeonDark", ": TableDungeon.DungeonType=D_DARK" },
            { "TableDungeonCardUsedGiant", ": TableDungeonCardUsed.DungeonType=D_GIANT" }, { "TableDungeonCardUsedDragon", ": TableDungeonCardUsed.DungeonType=D_DRAGON" }, { "TableDungeonCardUsedDeath", ": TableDungeonCardUsed.DungeonType=D_DEATH" },
            { "TableDungeonCardUsedMagic", ": TableDungeonCardUsed.DungeonType=D_MAGIC" }, { "TableDungeonCardUsedFire", ": TableDungeonCardUsed.DungeonType=D_FIRE" }, { "TableDungeonCardUsedWater", ": TableDungeonCardUsed.DungeonType=D_WATER" },
            { "TableDungeonCardUsedWood", ": TableDungeonCardUsed.DungeonType=D_WOOD" }, { "TableDungeonCardUsedLight", ": TableDungeonCardUsed.DungeonType=D_LIGHT" }, { "TableDungeonCardUsedDark", ": TableDungeonCardUsed.DungeonType=D_DARK" },
            // "@path" is the component of the field's type at that path: the quest button's own newbie pointer.
            { "CityScene", "CityUI/Container/QuestBtn: NewbieIndicatorPointMainButton.GuideTypeName=main_btn;"
                + " CityUI/Container/QuestBtn: NewbieIndicatorPointMainButton.MainBtn=@CityUI/Container/QuestBtn" },
            // "new" is a blank object of the field's type: a battle card's art.
            { "Battle/Card/*", "Avatar: Image.m_Sprite=new" },
            // A path "" is the root: a gem slot's own RectTransform.
            { "GemSlot", ": GemSlot.SlotRectTrans=@" },
            // The battle's speed button cycles the speeds 1, 2 and 3.
            { "battle_config", ": battle_config.battle_speed_multiplier=1,2,3" },
            { "GuildMemberBar", ": GuildMemberBar.AnimatorCtrl=@" },
            // The card's engraved rune slots are one toggle group.
            { "TableCardRune", string.Concat(Enumerable.Range(0, 6).Select(i => "EngravedRuneSlotList" + i + "/SlotToggle: UIToggle.m_Group=@EngravedRuneSlotToggleGroup;")) },
        };
        // The clips of an animator, each ClipLength long, named like the state or trigger that plays it, with the events it raises
        // and the objects (paths from the animator's) it shows (=1) or hides (=0): "Class" (the animator on a game component's
        // own object) or "Class.field" (its Animator field's) -> "Clip: Event Path=1 ...; Clip; ...". An animated button clicks
        // once its exit animation has begun; the game waits for the other clips (the mini chat shows a line for its show clip).
        static readonly Dictionary<string, string> s_Clips = new Dictionary<string, string> {
            { "UIAnimationButton", "Pressed: OnEnterAnimation; Normal: OnQuitAnimation" },
            { "GuildMemberBar", "member_manage_start: DeleteBtn=1; member_manage_end: DeleteBtn=0" },
            { "MiniChat.Animator", "mini_chat_show; mini_chat_hide; mini_chat_idle" },
            { "PanelServerMaintainNotify.AnimatorCtrl", "maintain_notify" },
            { "PanelGuildBattleStartupNotify.AnimatorCtrl", "system_notify" },
            { "PanelBattleStageStart.AnimatorCtrl", "battle_stage_start" },
            { "PanelBattleStageEnd.AnimatorCtrl", "battle_stage_end" },
            { "PanelSpellLevelUp.AnimatorCtrl", "spell_level_up" },
            { "PanelUserLevelUp.AnimatorCtrl", "user_level_up; user_level_up_fade_out" },
            { "PanelSummon.SummonAnimator", "summon_prepare; summon_normal; summon_perfect; summon_end" },
            { "PanelCardUp.CardUpAnimator", "card_up_prepare; card_up_1; card_up_2; card_up_3; card_up_4; card_up_5; card_up_end" },
            { "PanelCardUpResult", "card_up_result" }, { "PanelCardUpResult.AttrAnimator", "card_up_attr" },
            { "PanelCardFusion.FusionAnimator", "card_fusion_prepare; card_fusion" },
            { "PanelScrollFusion.FusionAnimator", "scroll_fusion" },
            { "TableRuneUp.RuneUpAnimator", "rune_up_success; rune_up_failure; rune_up_success_text" },
            { "TableRunePrefixTransform.PrefixTransformAnimator", "rune_prefix_transform; rune_prefix_transform_success_text" },
            { "RuneDiscoveryCell.AnimatorCtrl", "rune_discovery_open; rune_discovery_select" },
            { "TableCardRune.EngraveShineAnimator", "engraved_shine; activated_shine" },
            { "BattleCard.AnimatorCtrl", "card_ally_hitted; card_enemy_hitted; card_die; card_revive; card_ally_cast_missile; card_enemy_cast_missile; card_hide;"
                + " card_translucency; world_boss_prepare; world_boss_hitted; world_boss_die" },
            { "GemSlot.AnimatorCtrl", "idle; gem_select; gem_match_remind; gem_remove; gem_transform; gem_fall_jump" },
            { "SpellCharge.AnimatorCtrl", "spell_charge" },
        };
        const float ClipLength = 1f;
        // A game component that lays cells out in a scroll view: its object holds the ScrollRect (which a finger drags) whose
        // content and viewport are these fields'.
        static readonly Dictionary<string, string> s_Scrolls = new Dictionary<string, string> { { "UIGridLayoutGroup", "m_Content m_Viewport" } };
        static readonly Dictionary<string, string> s_Scenes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) {
            // The first scene: its controller is StartController. The UI camera and the
            // panel root are kept for every scene (the city outlives the battle scene, so they cannot be per scene);
            // in a scene the first name of a path is a root object of its own.
            { "Start", ": StartController; game_config: game_config; UIRoot: DontDestroyOnLoaded; UIRoot/UICamera: Camera UICamera; UIRoot/PanelRoot: PanelRoot" },
            { "Title", ": TitleLoader" },
            { "Loading", ": LoadingLoader" },
            { "Battle", ": BattleLoader" },
        };
        const int MaxDepth = 6;
        const int Elements = 3;

        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
        // The children the table names in the prefab being built: one named like a field, at any depth under the
        // field's owner ("Box/Field"), is that field's blank.
        static readonly List<GameObject> s_Made = new List<GameObject>();
        internal static bool Building;

        /// <summary>The prefab at a Resources path as a template (not live, not awake); null when no class or table entry names it.</summary>
        public static GameObject LoadPrefab(string path) {
            string[] parts = path.Replace('\\', '/').Trim('/').Split('/');
            string name = parts[parts.Length - 1];
            string spec;
            if (!s_Prefabs.TryGetValue(name, out spec) && (parts.Length < 3 || !s_Prefabs.TryGetValue(parts[parts.Length - 3] + "/" + parts[parts.Length - 2] + "/*", out spec))) {
                Type t = FindType(name);
                if (t == null || t.Assembly == typeof(Object).Assembly || !typeof(MonoBehaviour).IsAssignableFrom(t)) return null;
                // The game's prefabs are UI objects: a RectTransform on the root (the game casts transform to it).
                spec = ": RectTransform " + t.Name;
                // A panel's root also holds its Canvas (GameUI.Instantiate sets its sorting) and raycaster.
                for (Type b = t; b != null; b = b.BaseType) if (b.Name == "PanelBase") spec = ": Canvas GraphicRaycaster " + t.Name;
            }
            GameObject go = Build(name, spec, false)[0];
            Runtime.RemoveRoot(go);
            string values;
            if (s_Values.TryGetValue(name, out values) || (parts.Length > 2 && s_Values.TryGetValue(parts[parts.Length - 3] + "/" + parts[parts.Length - 2] + "/*", out values)))
                foreach (string part in values.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)) {
                    string[] kv = part.Split(':', '.', '=');
                    Type type = FindType(kv[1].Trim());
                    Component c = (kv[0].Trim() == "" ? go.transform : go.transform.Find(kv[0].Trim())).GetComponent(type);
                    FieldInfo f = type.GetField(kv[2], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    string[] items = kv[3].Split(',');
                    Array a = f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), items.Length) : null;
                    for (int i = 0; a != null && i < items.Length; i++) a.SetValue(Convert.ChangeType(items[i], f.FieldType.GetElementType()), i);
                    f.SetValue(c, a != null ? a : kv[3] == "@" ? go.GetComponent(f.FieldType) : kv[3].StartsWith("@") ? go.transform.Find(kv[3].Substring(1)).GetComponent(f.FieldType)
                        : kv[3] == "new" ? Activator.CreateInstance(f.FieldType) : f.FieldType.IsEnum ? Enum.Parse(f.FieldType, kv[3]) : Convert.ChangeType(kv[3], f.FieldType));
                }
            return go;
        }

        /// <summary>Creates the root objects of the named scene, fills them and wakes them (SceneManager's sceneLoader).</summary>
        public static void LoadScene(string sceneName) {
            string spec;
            if (!s_Scenes.TryGetValue(sceneName, out spec)) { Debug.LogError("Prefabs: no scene named " + sceneName); spec = ":"; }
            foreach (GameObject go in Build(sceneName, spec, true)) {
                foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true)) Runtime.Register(mb);
                Runtime.Activate(go);
            }
        }

        // Builds without registering or waking (Building stops GameObject.AddComponent's wake-up). A prefab has one
        // root, named like it; in a scene the path's first name is a root of its own, and "" the root named like the scene.
        static List<GameObject> Build(string name, string spec, bool scene) {
            bool was = Building;
            Building = true;
            try {
                List<GameObject> roots = new List<GameObject>();
                foreach (string part in spec.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)) {
                    string[] kv = part.Split(':');
                    string path = kv[0].Trim();
                    path = scene && path.Length > 0 ? path : path.Length > 0 ? name + "/" + path : name;
                    string[] names = path.Split('/');
                    GameObject go = roots.FirstOrDefault(r => r.name == names[0]);
                    if (go == null) { go = new GameObject(names[0]); roots.Add(go); }
                    for (int i = 1; i < names.Length; i++) {
                        string n = names[i].TrimStart('!');
                        Transform c = go.transform.Find(n);
                        go = c != null ? c.gameObject : NewChild(n, go);
                        if (n != names[i]) go.m_ActiveSelf = false;
                        if (!s_Made.Contains(go)) s_Made.Add(go);
                    }
                    foreach (string typeName in kv[1].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) {
                        Type t = FindType(typeName);
                        if (t == null) Debug.LogError("Prefabs: no class named " + typeName + " for " + name);
                        else if (go.GetComponent(t) == null) go.AddComponent(t);
                    }
                }
                foreach (GameObject root in roots)
                    foreach (Component c in root.GetComponentsInChildren<Component>(true)) Fill(c, new List<Type>());
                return roots;
            } finally { Building = was; if (!was) s_Made.Clear(); }
        }

        static GameObject NewChild(string name, GameObject parent) {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        /// <summary>A component class by simple name: the game's first, then the engine's.</summary>
        internal static Type FindType(string name) {
            Type t;
            if (s_Types.TryGetValue(name, out t)) return t;
            try { Assembly.Load("Game"); } catch (Exception) { }
            Assembly stub = typeof(Object).Assembly;
            IEnumerable<Assembly> assemblies = AppDomain.CurrentDomain.GetAssemblies().Where(a => a != stub).Concat(new[] { stub });
            foreach (Assembly a in assemblies) {
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
                t = types.FirstOrDefault(x => x.Name == name && !x.IsAbstract && !x.IsGenericTypeDefinition && typeof(Component).IsAssignableFrom(x));
                if (t != null) break;
            }
            s_Types[name] = t;
            return t;
        }

        static void Fill(Component c, List<Type> chain) {
            Type type = c.GetType();
            if (type.Assembly == typeof(Object).Assembly || chain.Count >= MaxDepth || chain.Contains(type)) return;
            if (s_Clips.TryGetValue(type.Name, out string clips) && c.GetComponent<Animator>() != null) Animate(c.GetComponent<Animator>(), clips);
            chain.Add(type);
            for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if (!Cloner.IsSerialized(f)) continue;
                    Type ft = f.FieldType;
                    object v = f.GetValue(c);
                    string key = t.Name + "." + f.Name;
                    if (v == null && Plain(ft)) { f.SetValue(c, NewPlain(ft, 0)); continue; }
                    if (v == null && ft == typeof(TextAsset)) { if (Resources.FindFile(f.Name) != null) f.SetValue(c, Resources.Load(f.Name)); continue; }
                    if (ft.IsArray && ft.GetArrayRank() == 1) {
                        Type et = Concrete(ft.GetElementType());
                        if (et == null || (v != null && ((Array)v).Length > 0)) continue;
                        // A layout's slots say their count before "Card" in the name (Ally5CardParent: 5); other digits are no count (CardUpMaterial34).
                        Match digits = Regex.Match(f.Name, "([0-9]+)Card");
                        int n = s_Made.Any(m => m.name == f.Name + 0 && m.transform.IsChildOf(c.transform)) ? 0
                            : s_Counts.TryGetValue(f.Name, out int count) ? count : Math.Max(Elements, digits.Success ? int.Parse(digits.Groups[1].Value) : 0);
                        // Or as many as the table names (ChapterChecks0 and 1 alone: 2).
                        while (s_Made.Any(m => m.name == f.Name + n && m.transform.IsChildOf(c.transform))) n++;
                        Array a = Array.CreateInstance(ft.GetElementType(), n);
                        for (int i = 0; i < n; i++) a.SetValue(Blank(f.Name + i, et, c.gameObject, chain, () => Box(c, key, f.Name + i)), i);
                        f.SetValue(c, a);
                    } else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) {
                        Type et = Concrete(ft.GetGenericArguments()[0]);
                        if (et == null || (v != null && ((IList)v).Count > 0)) continue;
                        IList l = (IList)Activator.CreateInstance(ft);
                        for (int i = 0; i < Elements; i++) l.Add(Blank(f.Name + i, et, c.gameObject, chain, () => Box(c, key, f.Name + i)));
                        f.SetValue(c, l);
                    } else {
                        Type et = s_Kinds.TryGetValue(key, out string kind) ? FindType(kind) : Concrete(ft);
                        if (et == null || v != null || chain.Contains(et)) continue;
                        f.SetValue(c, Blank(f.Name, et, c.gameObject, chain, () => Box(c, key, f.Name)));
                    }
                    if (s_Clips.TryGetValue(key, out clips))
                        foreach (Animator animator in f.GetValue(c) as Animator[] ?? new[] { f.GetValue(c) as Animator }) Animate(animator, clips);
                }
            chain.Remove(type);
            if (s_Scrolls.TryGetValue(type.Name, out string scroll)) {
                UI.ScrollRect view = c.gameObject.AddComponent<UI.ScrollRect>();
                string[] parts = scroll.Split(' ');
                view.content = (RectTransform)type.GetField(parts[0], BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(c);
                view.viewport = (RectTransform)type.GetField(parts[1], BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(c);
            }
        }

        static void Animate(Animator animator, string clips) {
            animator.runtimeAnimatorController = new RuntimeAnimatorController {
                animationClips = clips.Split(';').Select(p => p.Split(new[] { ':', ' ' }, StringSplitOptions.RemoveEmptyEntries)).Select(w => new AnimationClip {
                    name = w[0], length = ClipLength, events = w.Skip(1).Where(x => !x.Contains('=')).Select(x => new AnimationEvent { functionName = x }).ToArray(),
                    m_Shows = w.Skip(1).Where(x => x.Contains('=')).ToDictionary(x => x.Split('=')[0], x => x.EndsWith("=1")) }).ToArray() };
        }

        // The object a field's blank lies in: a box of its own for a field shown through its parent (s_Boxed), else the owner's
        // field that the holders table names, else the owner's field named like it + "Container", + "Layout", + "Parent" or + "Mask"
        // (or, for "XText", X + "Container" or + "Layout"), or for "XBtnName" the button XBtn, else the holder of the owner's other
        // fields ("*"), else the owner's object. A holder lies where its own blank would.
        static GameObject Box(Component c, string key, string name) {
            string stem = name.EndsWith("Text") ? name.Substring(0, name.Length - 4) : name;
            string owner = key.Substring(0, key.IndexOf('.')), field = key.Substring(owner.Length + 1);
            Func<bool, string> holder = rest => s_Holders.Where(h => h.Key.StartsWith(owner + ".") && h.Key != key && h.Value.StartsWith("*") == rest
                && h.Value.Split(' ').Contains(field) != rest).Select(h => h.Key.Substring(owner.Length + 1)).FirstOrDefault();
            string box = s_Boxed.Contains(key) ? name + "Box" : holder(false) ?? new[] { name + "Container", stem + "Container", name + "Layout", stem + "Layout",
                name + "Parent", name + "Mask", name.EndsWith("BtnName") ? name.Substring(0, name.Length - 4) : null }.FirstOrDefault(n => n != null && FieldOf(c, n) != null)
                ?? holder(true);
            if (box == null) return c.gameObject;
            FieldInfo f = FieldOf(c, box);
            object v = f?.GetValue(c);
            GameObject go = s_Made.FirstOrDefault(m => m.name == box && m.transform.IsChildOf(c.transform)) ?? (v as Component)?.gameObject ?? v as GameObject
                ?? c.transform.Find(box)?.gameObject;
            if (go == null) { go = NewChild(box, f != null ? Box(c, f.DeclaringType.Name + "." + box, box) : c.gameObject); s_Made.Add(go); }
            return go;
        }

        // A serialized field of the component's class or of a class it derives from.
        static FieldInfo FieldOf(Component c, string name) {
            for (Type t = c.GetType(); t != null; t = t.BaseType) {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (f != null && Cloner.IsSerialized(f)) return f;
            }
            return null;
        }

        // A serialized value Unity never leaves null: a [Serializable] plain class (made with its own serialized
        // plain fields), or an array or List of anything but GameObjects and Components (made empty).
        static bool Plain(Type t) {
            if (t.IsArray) return t.GetArrayRank() == 1 && Concrete(t.GetElementType()) == null;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Concrete(t.GetGenericArguments()[0]) == null;
            return t.IsClass && !t.IsAbstract && t.IsSerializable && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
                && t != typeof(string) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }
        static object NewPlain(Type t, int depth) {
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            object o = Activator.CreateInstance(t, true);
            if (depth < MaxDepth && !t.IsGenericType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (Cloner.IsSerialized(f) && f.GetValue(o) == null && Plain(f.FieldType)) f.SetValue(o, NewPlain(f.FieldType, depth + 1));
            return o;
        }

        // The class a blank of this field type holds; null when the field is no GameObject/Component or has no obvious class.
        static Type Concrete(Type t) {
            if (t == typeof(GameObject)) return t;
            if (!typeof(Component).IsAssignableFrom(t) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)) return null;
            if (!t.IsAbstract) return t;
            Type[] kinds = t.Assembly.GetTypes().Where(x => !x.IsAbstract && t.IsAssignableFrom(x)).ToArray();
            return kinds.Length == 1 ? kinds[0] : null;
        }

        // A blank child named like the field: the one the table made under the owner, else a new one in the field's box.
        static Object Blank(string name, Type t, GameObject parent, List<Type> chain, Func<GameObject> box) {
            if (chain.Contains(t)) return null;
            GameObject go = s_Made.FirstOrDefault(m => m.name == name && m != parent && m.transform.IsChildOf(parent.transform)) ?? NewChild(name, box());
            s_Made.Remove(go);
            if (t == typeof(GameObject)) return go;
            Component c = go.GetComponent(t) ?? go.AddComponent(t);
            if (c is UI.Text && go.GetComponent<UI.Outline>() == null) go.AddComponent<UI.Outline>();
            foreach (Component added in go.GetComponents<Component>()) Fill(added, chain);
            return c;
        }
    }
}
