/*
 * List cell for one guild battle summary. Refresh shows win or lose with defense or offense
 * wording, plus the time since the battle measured against the player's UTC now. It also shows the
 * opponent guild and the score change.
 */
using pb;
using UnityEngine;
using UnityEngine.UI;

public class GuildBattleRecordBar : ScrollCell {

  public GameObject WinBackground;
  public GameObject LoseBackground;

  public Text BattleWinText;
  public Text BattleLoseText;
  public Text BattleTime;
  public Text GuildName;
  public Text GainGuildScore;
  public Text LostGuildScore;

  public void Refresh(guild.GuildBattleSummary pbBattleLog) {
    // Hiding everything first leaves exactly one background, one result label and one score text
    // visible after the branches below.
    WinBackground.SetActive(false);
    LoseBackground.SetActive(false);
    BattleWinText.gameObject.SetActive(false);
    BattleLoseText.gameObject.SetActive(false);
    GainGuildScore.gameObject.SetActive(false);
    LostGuildScore.gameObject.SetActive(false);
    if (pbBattleLog.is_victory) {
      WinBackground.SetActive(true);
      BattleWinText.gameObject.SetActive(true);
      BattleWinText.text = pbBattleLog.is_defense ? 
                                 DbcManager.GetUIText(garravex.UIText.text_defense_win) : DbcManager.GetUIText(garravex.UIText.text_offense_win);
    } else {
      LoseBackground.SetActive(true);
      BattleLoseText.gameObject.SetActive(true);
      BattleLoseText.text = pbBattleLog.is_defense ? 
                                 DbcManager.GetUIText(garravex.UIText.text_defense_lose) : DbcManager.GetUIText(garravex.UIText.text_offense_lose);
    }

    BattleTime.text = common.Logic.GetTimeAgo(Data.PlayerDataMgr.GetUtcNow(), pbBattleLog.time);
    GuildName.text = pbBattleLog.opponent_guild_name;

    // Only a positive score uses the gain text; zero and negative scores go to the lost text, and
    // neither adds a plus sign.
    if (pbBattleLog.reward_score > 0) {
      GainGuildScore.gameObject.SetActive(true);
      GainGuildScore.text = pbBattleLog.reward_score.ToString();
    } else {
      LostGuildScore.gameObject.SetActive(true);
      LostGuildScore.text = pbBattleLog.reward_score.ToString();
    }
  }

}
