/*
 * Displays one historical arena record from an ArenaInfo.HistoryRank; the same bar is used for the
 * current, last-week and highest rows. A rank of zero means there is no record, so only the
 * no-rank text shows and the stats container is hidden. Otherwise it fills rank, score, duel and
 * defense win rates, and the level slot.
 */
using UnityEngine;
using UnityEngine.UI;
using garravex;
using static Data;
using pb;

public class ArenaHistoryRankBar : MonoBehaviour
{
    public Text RankRecordTime = null;
    public Text NoRankInfoText = null;

    [Space(20)]
    public GameObject Container = null;

    public Text MyRank = null;
    public Text MyArenaScore = null;
    public ArenaLevelSlot LevelSlot = null;
    public Text VictoryRateText = null;
    public Text VictoryRate = null;
    public Text DefenseRateText = null;
    public Text DefenseRate = null;

    private void Start()
    {
        NoRankInfoText.text = DbcManager.GetUIText(UIText.text_no_rank_info);
        VictoryRateText.text = DbcManager.GetUIText(UIText.text_victory_rate);
        DefenseRateText.text = DbcManager.GetUIText(UIText.text_defense_rate);
    }

    public void Refresh(ArenaInfo.HistoryRank historyRank)
    {
        if (historyRank.Rank == 0)
        {
            NoRankInfoText.gameObject.SetActive(true);
            Container.SetActive(false);
        }
        else
        {
            NoRankInfoText.gameObject.SetActive(false);
            Container.SetActive(true);

            MyRank.text = historyRank.Rank.ToString();
            MyArenaScore.text = historyRank.ArenaScore.ToString();
            // Each rate is a bright-green percentage from common.Logic.Percent with format "0.#",
            // followed by the raw counts in darker green. For example, 7 wins in 10 duels ends in
            // "(7/10)".
            VictoryRate.text = UIUtility.EncodeColor(125, 212, 118, common.Logic.Percent(historyRank.DuelVictoryCount, historyRank.TotalDuelCount, "0.#")) + UIUtility.EncodeColor(61, 114, 60, string.Format("({0}/{1})", historyRank.DuelVictoryCount, historyRank.TotalDuelCount));
            DefenseRate.text = UIUtility.EncodeColor(125, 212, 118, common.Logic.Percent(historyRank.DefenseVictoryCount, historyRank.TotalDefenseCount, "0.#")) + UIUtility.EncodeColor(61, 114, 60, string.Format("({0}/{1})", historyRank.DefenseVictoryCount, historyRank.TotalDefenseCount));

            ArenaLevelType levelType;
            int level = 0;
            // A nonzero rank paired with AL_NONE is inconsistent. It falls back to the iron type
            // with zero stars so the slot still renders, and logs an error.
            if (historyRank.ArenaLevel != commdef.ARENA_LEVEL.AL_NONE)
            {
                levelType = common.Logic.GetArenaLevelType(historyRank.ArenaLevel, out level);
            }
            else   // 排名为0时，ArenaLevel为AL_NONE
            {
                levelType = ArenaLevelType.iron;
                level = 0;
                Debugger.LogError("ArenaHistoryRankBar::Refresh:历史排名的ARENA_LEVEL为AL_NONE");
            }
            LevelSlot.Refresh(levelType, level);
        }
    }
}
