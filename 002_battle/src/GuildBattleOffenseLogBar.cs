/*
 * List cell for one member battle record. Refresh picks offense or defense wording and hides every
 * result background, label and point text. It then shows the ones matching the result and the sign
 * of the guild point reward. The guild name, level and player name are copied straight from the
 * record.
 */
using commdef;
using pb;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GuildBattleOffenseLogBar : ScrollCell {

  public GameObject WinBackground;
  public GameObject LoseBackground;
  public GameObject DrawBackground;

  public Text FightWinText;
  public Text FightLoseText;
  public Text FightDrawText;
  public Text FightStatistics;
  public Text GuildName;
  public Text UserLevel;
  public Text UserName;
  public Text GainGuildPoint;
  public Text LostGuildPoint;

  public void Refresh(bool isOffenseLog, guild.MemberBattleRecord pbMemberLog) {
    if (isOffenseLog) {
      FightWinText.text = DbcManager.GetUIText(garravex.UIText.text_offense_win);
      FightLoseText.text = DbcManager.GetUIText(garravex.UIText.text_offense_lose);
      FightDrawText.text = DbcManager.GetUIText(garravex.UIText.text_offense_draw);
    } else {
      FightWinText.text = DbcManager.GetUIText(garravex.UIText.text_defense_win);
      FightLoseText.text = DbcManager.GetUIText(garravex.UIText.text_defense_lose);
      FightDrawText.text = DbcManager.GetUIText(garravex.UIText.text_defense_draw);
    }

    // Everything is hidden first so only the matching result stays visible. A result other than
    // win, lose or draw leaves all three hidden and FightStatistics with its previous text.
    WinBackground.SetActive(false);
    LoseBackground.SetActive(false);
    DrawBackground.SetActive(false);

    FightWinText.gameObject.SetActive(false);
    FightLoseText.gameObject.SetActive(false);
    FightDrawText.gameObject.SetActive(false);
    GainGuildPoint.gameObject.SetActive(false);
    LostGuildPoint.gameObject.SetActive(false);
    switch (pbMemberLog.result) {
      case BATTLE_RESULT.BR_WIN: {
          WinBackground.SetActive(true);
          FightWinText.gameObject.SetActive(true);
          // The win-lose text gets fixed counts per result: 2-0 for a win, 0-2 for a loss and 1-1
          // for a draw.
          FightStatistics.text = string.Format(DbcManager.GetUIText(garravex.UIText.text_xxx_win_xxx_lose), 2, 0);
          break;
        }
      case BATTLE_RESULT.BR_LOSE: {
          LoseBackground.SetActive(true);
          FightLoseText.gameObject.SetActive(true);
          FightStatistics.text = string.Format(DbcManager.GetUIText(garravex.UIText.text_xxx_win_xxx_lose), 0, 2);
          break;
        }
      case BATTLE_RESULT.BR_DRAW: {
          DrawBackground.SetActive(true);
          FightDrawText.gameObject.SetActive(true);
          FightStatistics.text = string.Format(DbcManager.GetUIText(garravex.UIText.text_xxx_win_xxx_lose), 1, 1);
          break;
        }
    }

    GuildName.text = pbMemberLog.guild_name;
    UserLevel.text = pbMemberLog.level.ToString();
    UserName.text = pbMemberLog.name;

    // A positive reward shows with a plus sign, e.g. 15 as +15. Zero or negative rewards go to the
    // lost text unchanged, so 0 shows as 0 and -10 as -10.
    if (pbMemberLog.reward_guild_point > 0) {
      GainGuildPoint.gameObject.SetActive(true);
      GainGuildPoint.text = "+" + pbMemberLog.reward_guild_point;
    } else {
      LostGuildPoint.gameObject.SetActive(true);
      LostGuildPoint.text = pbMemberLog.reward_guild_point.ToString();
    }
  }

}
