using UnityEngine;
using Xunit;

// The hero dungeon battle, the battle end's chain (chest loot, chapter-clear reward,
// battle again) and the dungeon's card-used list after a won floor, against the stand-in server.
[Collection("session")]
public class JobsBattleEndTests
{
    public JobsBattleEndTests() { GameFixture.ResetWorld(); }

    /// <summary>Runs until the path shows, then a few frames, so that a panel just made has started.</summary>
    static void Shows(string path)
    {
        GameFixture.RunUntil(() => GameFixture.Active(path) != null, 30f);
        int frames = 0;
        GameFixture.RunUntil(() => ++frames > 5);
    }

    /// <summary>Picks the first waiting card, starts the battle with auto play, and taps through the end panel until the path shows.</summary>
    static void FightAndTapUntil(string formationPanel, string path)
    {
        Shows(formationPanel + "/BattleBtn");
        // the end panel's parts are all active for the frame before it starts: the path must stay
        int seen = 0;
        GameFixture.AutoBattle(formationPanel, () =>
        {
            seen = GameFixture.Active(path) != null ? seen + 1 : 0;
            if (seen > 3) return true;
            if (seen == 0 && GameFixture.Active("PanelBattleEnd(Clone)/Container/PanelBtn") != null) Host.Tap("PanelBattleEnd(Clone)/Container/PanelBtn");
            if (seen == 0 && GameFixture.Active("PanelBattleLootOther(Clone)/OkBtn") != null) Host.Tap("PanelBattleLootOther(Clone)/OkBtn");
            if (seen == 0 && GameFixture.Active("PanelBattleLootRune(Clone)/PickUpBtn") != null) Host.Tap("PanelBattleLootRune(Clone)/PickUpBtn");
            return false;
        });
        Shows(path);
    }

    [Fact]
    public void HeroDungeonBattleEndsWithACardPieceChest()
    {
        // an open secret of a card whose born star has a hero battle, and just the energy for one battle
        GameFixture.PlayerData().dungeon_secret.Add(new pb.common.SecretOpenInfo { card_template_id = 1001, expired_time = GameServer.World.UtcNow() + 3600 });
        GameFixture.PlayerData().energy = 5;
        GameFixture.EnterCity();
        // the hero tab comes first and opens with the panel
        GameFixture.OpenFromMap("DungeonCheck", "TableDungeonHero(Clone)/GridLayoutGroup/m_Content/DungeonSecretBar(Clone)/BattleBtn");
        Assert.Equal("Basement 3", GameFixture.Text("DungeonSecretBar(Clone)/BasementName"));
        Host.Tap("DungeonSecretBar(Clone)/BattleBtn");

        FightAndTapUntil("PanelFormationSecret(Clone)", "PanelBattleLootOther(Clone)/OkBtn");
        string card = DbcManager.GetGlobalText(DbcManager.GetCard(1001).name_lang_id);
        Assert.Equal("Card piece: " + card, GameFixture.Text("PanelBattleLootOther(Clone)/LootName"));
        Assert.Equal(1, GameFixture.PlayerData().piece.Find(x => x.template_id == 1001).number);
        Host.Tap("PanelBattleLootOther(Clone)/OkBtn");

        // battle again, with no energy left: the energy panel instead of the formation
        Shows("BattleAgainSecret/BattleAgainBtn");
        Host.Tap("BattleAgainSecret/BattleAgainBtn");
        Shows("PanelEnergyDeficiency(Clone)");
        Assert.Null(GameFixture.Active("PanelFormationBattleSecret(Clone)"));
    }

    [Fact]
    public void LastChapterBattleShowsTheClearRewardAndIsFoughtAgain()
    {
        // the chapter's last battle is the next one
        GameFixture.PlayerData().chapter_progress.Find(x => x.chapter_id == 1).progress = 2;
        int runes = GameFixture.PlayerData().rune.Count;
        GameFixture.EnterCity();
        GamePrefs.GetChapterFormation()?.Clear();
        GameFixture.OpenFromMap("ChapterChecks0", "ChapterBattleBar(Clone)/BattleBtn#2");
        Host.Tap("ChapterBattleBar(Clone)/BattleBtn#2");

        // the clear reward comes first: the chapter's rune, which the server puts in the rune bag
        FightAndTapUntil("PanelFormationChapter(Clone)", "PanelBattleEnd(Clone)/Container/BattleClearReward/RuneName");
        garravex.Chapter chapter = DbcManager.GetChapter(1);
        Assert.Equal(string.Format(DbcManager.GetUIText(garravex.UIText.text_clear_chapter_title_xxx), DbcManager.GetGlobalText(chapter.name_lang_id)), GameFixture.Text("BattleClearReward/TitleContainer/Title"));
        Assert.Equal(" " + DbcManager.GetGlobalText(DbcManager.GetRune(chapter.clear_reward_rune.type).long_name_lang_id), GameFixture.Text("BattleClearReward/RuneName"));
        Assert.Equal(runes + 1, GameFixture.PlayerData().rune.Count);
        // the cleared chapter counts for the achievement that asks for one
        Assert.Equal(1, GameFixture.PlayerData().achievement.Find(a => a.achievement_id == 1).current_value);
        Assert.Equal(1, Data.PlayerDataMgr.User.AchievementId2Achievement[1].CurrentValue);

        // no next battle in the chapter; battle again starts the same battle
        GameFixture.RunUntil(() =>
        {
            if (GameFixture.Active("BattleAgainChapter/BattleAgainBtn") != null) return true;
            Host.Tap("PanelBattleEnd(Clone)/Container/PanelBtn");
            return false;
        }, 30f);
        Assert.NotNull(GameFixture.Active("BattleAgainChapter/NoNextBattleBtn"));
        Host.Tap("BattleAgainChapter/BattleAgainBtn");
        Shows("PanelFormationBattleChapter(Clone)/BattleBtn");
        Host.Tap("PanelFormationBattleChapter(Clone)/BattleBtn");
        GameFixture.RunUntil(() => GameFixture.Server.World.Accounts["dev"].Battle != null || GameFixture.Active("PanelAlert(Clone)") != null);
        Assert.Null(GameFixture.Text("PanelAlert(Clone)/Content"));
        Assert.Equal(103, GameFixture.Server.World.Accounts["dev"].Battle.BattleId);
        Shows("BattleUI/Container/GemDragger");
    }

    [Fact]
    public void DungeonCardUsedListShowsTheCardsOfAWonFloor()
    {
        // the giant dungeon's fifth floor (the first the list offers) is the next one
        GameFixture.PlayerData().dungeon_progress.Find(p => p.dungeon_type == commdef.DUNGEON_TYPE.D_GIANT).progress = 4;
        GameFixture.EnterCity();
        GamePrefs.GetDungeonFormation(commdef.DUNGEON_TYPE.D_GIANT)?.Clear();
        GameFixture.OpenFromMap("DungeonCheck", "DungeonGiantBar(Clone)/BattleBtn#4");
        Host.Tap("DungeonGiantBar(Clone)/BattleBtn#4");
        FightAndTapUntil("PanelFormationDungeon(Clone)", "BattleAgainDungeon/StopBtn");
        int template = GameFixture.Server.World.CardUsed[commdef.DUNGEON_TYPE.D_GIANT][0].info[0].card_template_id;
        Host.Tap("BattleAgainDungeon/StopBtn");

        // back in the city the dungeon opens again; its card-used list ranks the card used on the floor
        Shows("PanelDungeon(Clone)/CardUsedBtn");
        Host.Tap("PanelDungeon(Clone)/CardUsedBtn");
        Shows("DungeonCardUsedBarContainer(Clone)/CardUsedBar1/Container/CardName");
        Assert.Equal("B5", GameFixture.Text("TableDungeonCardUsedGiant(Clone)/BasementDropdown/m_CaptionText"));
        Assert.Equal(DbcManager.GetGlobalText(DbcManager.GetCard(template).name_lang_id), GameFixture.Text("DungeonCardUsedBarContainer(Clone)/CardUsedBar1/Container/CardName"));
        Assert.Equal("1", GameFixture.Text("DungeonCardUsedBarContainer(Clone)/CardUsedBar1/Container/Rank"));
        // the first rank's progress, not the others'
        Assert.NotNull(GameFixture.Active("CardUsedBar1/Container/Rank1ProgressContainer/Rank1ProgressText"));
        Assert.Null(GameFixture.Active("CardUsedBar1/Container/Rank2And3ProgressContainer/Rank2And3ProgressText"));
        Assert.Null(GameFixture.Active("CardUsedBar1/Container/Rank4OnwardsProgressContainer/Rank4OnwardsProgressText"));

        // every other dungeon's tab offers its floors from the fifth too
        Transform tabs = Host.Find("PanelDungeonCardUsed(Clone)/m_TableToggleParent").transform;
        string[] dungeons = { "Giant", "Dragon", "Death", "Magic", "Fire", "Water", "Wood", "Light", "Dark" };
        for (int i = 1; i < dungeons.Length; i++)
        {
            Host.Tap(tabs.GetChild(i).Find("m_UncheckBtn").gameObject);
            Shows("TableDungeonCardUsed" + dungeons[i] + "(Clone)/BasementDropdown");
            Assert.Equal("B5", GameFixture.Text("TableDungeonCardUsed" + dungeons[i] + "(Clone)/BasementDropdown/m_CaptionText"));
        }
    }
}
