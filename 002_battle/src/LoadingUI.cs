/*
 * Fills in the loading screen for the scene being entered. Non-battle scenes, and battle types
 * with no mapping, hide the background and tip. For a battle, the battle type selects a
 * loading-scene config row; for a dungeon battle, the dungeon's configured type selects it. That
 * row supplies a random tip and a background style, and each style toggles the avatar, name and
 * title widgets and loads its sprites. Dungeon styles show the enemy unit whose formation slot is
 * marked big boss.
 */
using System.Collections.Generic;
using commdef;
using garravex;
using UnityEngine;
using UnityEngine.UI;

public class LoadingUI : MonoBehaviour
{
    public Image Background;
    /// <summary>
    /// Title text; only the tower, guild battle and world boss styles show it.
    /// </summary>
    public Text SceneName;
    [Space]
    public Image BossAvatar;
    public Image CardAvatar;
    [Space]
    public GameObject CardNameContainer;
    public Text CardName;
    public CardStar CardStar;
    public Text BossName;
    [Space]
    public Image LoadingBar;
    public Text TipText;

    /// <summary>
    /// Walks every stage's unit list in order, skipping allies, and returns the template id of the
    /// first enemy whose position in the enemy formation is marked big_boss. It returns 0 when none
    /// matches, and Show passes the result to GetCard and stops if that yields null.
    /// </summary>
    private int GetBigBossTemplateId()
    {
        // The formation is fetched once; each enemy's PositionNumber is then looked up within it.
        BattleFormation formation = DbcManager.GetBattleFormation(Data.BattleDataMgr.EnemyFormationType);
        for (int j = 0; j < Data.BattleDataMgr.Data.StageUnitDataList.Count; j++)
        {
            List<UnitData> unitDataList = Data.BattleDataMgr.Data.StageUnitDataList[j];
            for (int i = 0; i < unitDataList.Count; i++)
            {
                if (unitDataList[i].IsAlly)
                    continue;

                BattleFormation.UnitInfo unitInfo = common.Logic.GetFormationUnitInfoByPositionNumber(formation, unitDataList[i].PositionNumber);
                if (unitInfo.unit_show_type == UnitShowType.big_boss)
                    return unitDataList[i].TemplateId;
            }
        }

        return 0;
    }

    /// <summary>
    /// Reads SceneLoader.AsyncLoadScene and the battle data, so both must be set before this is
    /// called.
    /// </summary>
    public void Show()
    {
        // 非战斗场景处理
        if (SceneLoader.AsyncLoadScene != SceneType.battle)
        {
            // Only the background and tip are hidden here; the other widgets keep whatever state
            // they had.
            Background.gameObject.SetActive(false);
            TipText.gameObject.SetActive(false);
            return;
        }

        // Stays nil when neither the battle type nor the dungeon type matches a case, which hides
        // the background and tip below.
        LoadingSceneType loadingSceneType = LoadingSceneType.nil;
        switch (Data.BattleDataMgr.Data.BattleType)
        {
            case BATTLE_TYPE.PVE_CHAPTER: loadingSceneType = LoadingSceneType.chapter; break;
            case BATTLE_TYPE.PVE_DUNGEON:
                {
                    // The dungeon row is looked up by BattleId, and its dungeon_type selects one
                    // of nine dungeon loading types.
                    DungeonBattle dungeonBattle = DbcManager.GetDungeonBattle(Data.BattleDataMgr.Data.BattleId);
                    switch (dungeonBattle.dungeon_type)
                    {
                        case DUNGEON_TYPE.D_GIANT: loadingSceneType = LoadingSceneType.dungeon_giant; break;
                        case DUNGEON_TYPE.D_DRAGON: loadingSceneType = LoadingSceneType.dungeon_dragon; break;
                        case DUNGEON_TYPE.D_DEATH: loadingSceneType = LoadingSceneType.dungeon_death; break;
                        case DUNGEON_TYPE.D_MAGIC: loadingSceneType = LoadingSceneType.dungeon_magic; break;
                        case DUNGEON_TYPE.D_FIRE: loadingSceneType = LoadingSceneType.dungeon_fire; break;
                        case DUNGEON_TYPE.D_WATER: loadingSceneType = LoadingSceneType.dungeon_water; break;
                        case DUNGEON_TYPE.D_WOOD: loadingSceneType = LoadingSceneType.dungeon_wood; break;
                        case DUNGEON_TYPE.D_LIGHT: loadingSceneType = LoadingSceneType.dungeon_light; break;
                        case DUNGEON_TYPE.D_DARK: loadingSceneType = LoadingSceneType.dungeon_dark; break;
                    }
                }
                break;
            case BATTLE_TYPE.PVE_SECRET: loadingSceneType = LoadingSceneType.secret; break;
            // All three arena battle types share one loading config.
            case BATTLE_TYPE.PVE_ARENA_NPC:
            case BATTLE_TYPE.PVE_ARENA_DUEL:
            case BATTLE_TYPE.PVE_ARENA_REVENGE: loadingSceneType = LoadingSceneType.arena; break;
            case BATTLE_TYPE.PVE_TOWER: loadingSceneType = LoadingSceneType.tower; break;
            case BATTLE_TYPE.PVE_GUILD_BATTLE: loadingSceneType = LoadingSceneType.guild_battle; break;
            case BATTLE_TYPE.PVE_WORLD_BOSS: loadingSceneType = LoadingSceneType.world_boss; break;
        }

        if (loadingSceneType == LoadingSceneType.nil)
        {
            Background.gameObject.SetActive(false);
            TipText.gameObject.SetActive(false);
            return;
        }

        // The row's background_type, not the loading type itself, decides which layout branch runs
        // below.
        LoadingScene loadingScene = DbcManager.GetLoadingScene(loadingSceneType);

        // 随机显示小贴士
        int loadingTipId = loadingScene.tip.Length > 1 ? loadingScene.tip[UnityEngine.Random.Range(0, loadingScene.tip.Length)] : loadingScene.tip[0];
        TipText.gameObject.SetActive(true);
        TipText.text = DbcManager.GetLoadingTip(loadingTipId);

        switch (loadingScene.background_type)
        {
            // Shows a random card instead of an enemy: the candidates are all cards born with 4 or
            // more stars whose awakened data exists and can be collected.
            case LoadingBackgroundType.random_4_5_star_awaken_card: // 随机觉醒卡牌背景
                {
                    Background.gameObject.SetActive(true);
                    SceneName.gameObject.SetActive(false);
                    BossAvatar.gameObject.SetActive(false);
                    CardAvatar.gameObject.SetActive(true);
                    CardNameContainer.SetActive(true);
                    BossName.gameObject.SetActive(false);

                    List<Card> card4_5StarAwakenList = new List<Card>();
                    foreach (KeyValuePair<int, Card> n in DbcManager.Card)
                    {
                        if (n.Value.born_star >= 4 && n.Value.awakened_data != null && n.Value.awakened_data.can_be_collected) // 4星或5星卡，并且可以图鉴
                            card4_5StarAwakenList.Add(n.Value);
                    }

                    // Random.Range excludes the upper bound here too, so every candidate can be
                    // picked; with a single candidate, index 0 is used.
                    int num = card4_5StarAwakenList.Count > 1 ? UnityEngine.Random.Range(0, card4_5StarAwakenList.Count) : 0;
                    // The sprite name is built from the card's school number; for example, school
                    // 3 gives loading_school_bg_3.
                    Background.sprite = common.Logic.LoadSprite("Prefab/Image", "loading_school_bg_" + (int)card4_5StarAwakenList[num].school);
                    CardAvatar.sprite = common.Logic.LoadSprite("Prefab/Card", card4_5StarAwakenList[num].image);
                    CardAvatar.SetNativeSize();
                    CardName.text = DbcManager.GetGlobalText(card4_5StarAwakenList[num].name_lang_id);
                    // The displayed star count is born_star + 1, so a 4-star card shows 5.
                    CardStar.Refresh(card4_5StarAwakenList[num].born_star + 1, true);
                }
                break;
            case LoadingBackgroundType.dungeon_giant:  // 巨人回廊背景
            case LoadingBackgroundType.dungeon_dragon: // 龙的回廊背景
            case LoadingBackgroundType.dungeon_death:  // 不死回廊背景
            case LoadingBackgroundType.dungeon_magic:  // 魔王回廊背景
            case LoadingBackgroundType.dungeon_fire:   // 火焰回廊背景
            case LoadingBackgroundType.dungeon_water:  // 海洋回廊背景
            case LoadingBackgroundType.dungeon_wood:   // 森林回廊背景
            case LoadingBackgroundType.dungeon_light:  // 光明回廊背景
            case LoadingBackgroundType.dungeon_dark:   // 黑暗回廊背景
                {
                    // 拿到大Boss卡牌id
                    int templateId = GetBigBossTemplateId();
                    Card card = DbcManager.GetCard(templateId);
                    // When no card is found, the background and tip are hidden, an error is
                    // logged, and the method returns without touching the other widgets.
                    if (card == null)
                    {
                        Background.gameObject.SetActive(false);
                        TipText.gameObject.SetActive(false);
                        Debugger.LogError("未找到Boss卡牌");
                        return;
                    }
                    Background.gameObject.SetActive(true);
                    SceneName.gameObject.SetActive(false);
                    BossAvatar.gameObject.SetActive(true);
                    CardAvatar.gameObject.SetActive(false);
                    CardNameContainer.SetActive(false);
                    BossName.gameObject.SetActive(true);
                    BossName.text = DbcManager.GetGlobalText(card.name_lang_id);
                    Background.sprite = common.Logic.LoadSprite("Prefab/Image", "loading_school_bg_" + (int)card.school);
                    BossAvatar.sprite = common.Logic.LoadSprite("Prefab/Card", card.image);
                    BossAvatar.SetNativeSize();
                }
                break;
            case LoadingBackgroundType.tower: // 诺亚方舟
                {
                    // Tower and guild battle show only a title over a fixed background and differ
                    // just in text and sprite.
                    Background.gameObject.SetActive(true);
                    SceneName.gameObject.SetActive(true);
                    
                    BossAvatar.gameObject.SetActive(false);
                    CardAvatar.gameObject.SetActive(false);
                    CardNameContainer.SetActive(false);
                    BossName.gameObject.SetActive(false);
                    
                    SceneName.text = DbcManager.GetUIText(UIText.text_tower);
                    Background.sprite = common.Logic.LoadSprite("Prefab/Image", "loading_tower_bg");
                }
                break;
            case LoadingBackgroundType.guild_battle: // 公会战争岛
                {
                    Background.gameObject.SetActive(true);
                    SceneName.gameObject.SetActive(true);
                    
                    BossAvatar.gameObject.SetActive(false);
                    CardAvatar.gameObject.SetActive(false);
                    CardNameContainer.SetActive(false);
                    BossName.gameObject.SetActive(false);
                    
                    SceneName.text = DbcManager.GetUIText(UIText.text_guild_battle_island);
                    Background.sprite = common.Logic.LoadSprite("Prefab/Image", "battle_bg_guild_battle");
                }
                break;
            case LoadingBackgroundType.world_boss: // 世界BOSS
                {
                    // World boss uses a fixed background and a fixed boss sprite; the boss avatar
                    // is shown, but the title replaces the boss name.
                    Background.gameObject.SetActive(true);
                    SceneName.gameObject.SetActive(true);

                    BossAvatar.gameObject.SetActive(true);
                    CardAvatar.gameObject.SetActive(false);
                    CardNameContainer.SetActive(false);
                    BossName.gameObject.SetActive(false);
                    
                    SceneName.text = DbcManager.GetUIText(UIText.text_world_boss);
                    Background.sprite = common.Logic.LoadSprite("Prefab/Image", "loading_school_bg_0");
                    BossAvatar.sprite = common.Logic.LoadSprite("Prefab/Card", "card_world_boss");
                    BossAvatar.SetNativeSize();
                }
                break;
            default:
                // Background types without a branch hide the background and tip, even though the
                // tip text was already set above.
                Background.gameObject.SetActive(false);
                TipText.gameObject.SetActive(false);
                break;
        }
    }
}
