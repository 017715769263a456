/*
 * One record row in the history rank panel. When the record has no rank it shows a placeholder
 * text. Otherwise it shows the rank, its share of all ranked players, the damage and the
 * evaluation level slot.
 */
using commdef;
using common;
using garravex;
using UnityEngine;
using UnityEngine.UI;

public class WorldBossHistoryRankBar : MonoBehaviour
{
    public Text RankRecordTime;
    public Text NoRankInfoText;

    [Space]
    public GameObject Container;
    public Text WorldBossRank;
    public Text WorldBossRankRate;
    public Text Damage;
    public WorldBossLevelSlot WorldBossLevelSlot;

    private void Start()
    {
        NoRankInfoText.text = DbcManager.GetUIText(UIText.text_no_rank_info);
    }

    public void Refresh(WorldBossInfo.HistoryRank historyRank)
    {
        // 玩家无排名信息时，排名部分隐藏
        if (0 == historyRank.Rank)
        {
            NoRankInfoText.gameObject.SetActive(true);
            Container.SetActive(false);
        }
        else
        {
            NoRankInfoText.gameObject.SetActive(false);
            Container.SetActive(true);

            WorldBossRank.text = historyRank.Rank.ToString(); // 排名
            // Logic.Percent receives Rank and TotalCount, so rank 5 of 200 is shown in brackets
            // from the ratio 0.025.
            WorldBossRankRate.text = string.Format("({0})", Logic.Percent(historyRank.Rank, historyRank.TotalCount, "0.#")); // 排名比例
            Damage.text = historyRank.Damage.ToString(); // 伤害值

            // 评价等级
            WorldBossLevelType levelType;
            int starCount;
            if (WORLD_BOSS_LEVEL.WBL_NONE != historyRank.WorldBossLevel)
            {
                levelType = Logic.GetWorldBossLevelType(historyRank.WorldBossLevel, out starCount);
            }
            else
            {
                // An unset level falls back to iron with no stars, so the slot still renders, and
                // an error is logged.
                levelType = WorldBossLevelType.iron;
                starCount = 0;
                Debugger.LogError("WorldBossHistoryRankBar::Refresh:历史排名的WORLD_BOSS_LEVEL为WBL_NONE");
            }
            WorldBossLevelSlot.Refresh(levelType, starCount);
        }
    }
}
