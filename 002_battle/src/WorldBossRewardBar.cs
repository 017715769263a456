/*
 * One reward tier row. Given an evaluation level, it reads that level's table row and shows its
 * icon, stars, coloured name, damage needed, rank requirement and diamond reward. It also marks
 * the row that matches the player's current level.
 */
using commdef;
using common;
using garravex;
using UnityEngine;
using UnityEngine.UI;

// 世界Boss底层界面------世界奖励里的行
public class WorldBossRewardBar : ScrollCell
{
    public Image Background;
    public WorldBossLevelSlot LevelSlot;
    public Text LevelName;
    public Text NeedDamage;
    public GameObject NeedRankRangeContainer;
    public Text NeedRankRange;
    public Digital DiamondReward;
    public GameObject MyPositionMark;

    /// <summary> 根据世界BOSS的评价等级刷新 </summary>
    public void Refresh(WORLD_BOSS_LEVEL worldBossLevel)
    {
        var dbcWorldBossLevel = DbcManager.GetWorldBossLevel(worldBossLevel); // 世界BOSS评价表
        int starCount;
        WorldBossLevelType levelType = Logic.GetWorldBossLevelType(worldBossLevel, out starCount); // 评价等级的类型（iron,silver,...）和星星数
        Background.sprite = Logic.GetWorldBossLevelBarBg(levelType);
        LevelSlot.Refresh(levelType, starCount);
        LevelName.text = DbcManager.GetGlobalText(dbcWorldBossLevel.name_lang_id);
        LevelName.color = Logic.GetWorldBossLevelColor(levelType);
        NeedDamage.text = dbcWorldBossLevel.damage_need.ToString("N0"); // 需要的伤害值
        // A positive rank limit means the tier is defined by absolute rank. Otherwise the tier is
        // shown as a percentage through rank_lower_rate.
        if (dbcWorldBossLevel.rank_lower_limit > 0)
        {
            // 传奇等级只显示排名下限，其他等级显示排名范围
            if (worldBossLevel == WORLD_BOSS_LEVEL.WBL_LEGEND)
            {
                NeedRankRange.text = dbcWorldBossLevel.rank_lower_limit.ToString();
            }
            else
            {
                // 世界BOSS的等级是按照星星顺序排列的，3火星，4火星对应的世界BOSS等级整数值才是连续的，
                // 这里用了+1来获得相对*火星大*一级的伤害红利需要的排名下限，可以仔细看看世界BOSS评价等级表
                var biggerWorldBossLevel = DbcManager.GetWorldBossLevel((WORLD_BOSS_LEVEL)((int)worldBossLevel + 1));
                // Worked example: if this level's limit is 50 and the next level's limit is 20,
                // the text reads 21~50.
                NeedRankRange.text = (biggerWorldBossLevel.rank_lower_limit + 1) + "~" + dbcWorldBossLevel.rank_lower_limit;
            }
        }
        else
        {
            NeedRankRange.text = "~" + Logic.Percent(dbcWorldBossLevel.rank_lower_rate, "0.#");
        }
        DiamondReward.Refresh("Prefab/Icon/Common", "card_level_digital", dbcWorldBossLevel.diamond_reward);
        // The marker compares against the current record's level, so at most one of the distinct
        // tier rows is marked.
        MyPositionMark.SetActive(worldBossLevel == Data.PlayerDataMgr.User.WorldBossInfo.CurrentRank.WorldBossLevel);
    }
}
