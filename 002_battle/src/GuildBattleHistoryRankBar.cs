/*
 * Shows one historical guild battle ranking. Start fills the fixed labels from UI text tables.
 * Refresh either shows a no-rank message or fills in the rank, score, rank rate, attack and
 * defense win rates, and the guild level slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildBattleHistoryRankBar : MonoBehaviour {

  public Text RankRecordTime;
  public Text NoRankInfoText;

  [Space]
  public GameObject Container;

  public Text GuildRank;
  public Text GuildRankRate;
  public Text GuildScore;
  public GuildLevelSlot GuildLevelSlot;
  public Text VictoryRateText;
  public Text VictoryRate;
  public Text DefenseRateText;
  public Text DefenseRate;

  void Start() {
    NoRankInfoText.text = DbcManager.GetUIText(garravex.UIText.text_no_rank_info);
    VictoryRateText.text = DbcManager.GetUIText(garravex.UIText.text_victory_rate);
    DefenseRateText.text = DbcManager.GetUIText(garravex.UIText.text_defense_rate);
  }

  public void Refresh(GuildHistoryRank historyRank) {
    // Rank 0 stands for no recorded ranking; only one of the message and the data container is
    // visible at a time.
    if (historyRank.Rank == 0) {
      NoRankInfoText.gameObject.SetActive(true);
      Container.SetActive(false);
    } else {
      NoRankInfoText.gameObject.SetActive(false);
      Container.SetActive(true);

      GuildRank.text = historyRank.Rank.ToString();
      GuildScore.text = historyRank.GuildScore.ToString();
      GuildRankRate.text = string.Format("({0})", common.Logic.Percent(historyRank.RankRate));
      // Each rate is built from two colored parts: the percentage in a lighter green, then the raw
      // counts in a darker green. For example, 3 wins in 4 attacks shows the percentage followed
      // by (3/4).
      VictoryRate.text = UIUtility.EncodeColor(125, 212, 118,
                                               common.Logic.Percent(historyRank.AttackVictoryCount, historyRank.TotalAttackCount))
                       + UIUtility.EncodeColor(61, 114, 60,
                                               string.Format("({0}/{1})", historyRank.AttackVictoryCount, historyRank.TotalAttackCount));
      DefenseRate.text = UIUtility.EncodeColor(125, 212, 118,
                                               common.Logic.Percent(historyRank.DefenseVictoryCount, historyRank.TotalDefenseCount))
                       + UIUtility.EncodeColor(61, 114, 60,
                                               string.Format("({0}/{1})", historyRank.DefenseVictoryCount, historyRank.TotalDefenseCount));
      garravex.GuildLevelType guildLevelType;
      int guildLevelInFront;
      // GL_NONE is logged as an error and shown as copper with inner level 0, so the slot still
      // renders.
      if (historyRank.GuildLevel != commdef.GUILD_LEVEL.GL_NONE) {
        guildLevelType = common.Logic.GetGuildLevelType(historyRank.GuildLevel, out guildLevelInFront);
      } else {
        guildLevelType = garravex.GuildLevelType.copper;
        guildLevelInFront = 0;
        Debugger.LogError("GuildBattleHistoryRankBar::Refresh:历史排名的GUILD_LEVEL为GL_NONE");
      }
      GuildLevelSlot.Refresh(guildLevelType, guildLevelInFront);
    }
  }

}
