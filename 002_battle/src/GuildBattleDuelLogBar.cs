/*
 * Fills one row of a guild battle duel log. A row is either a title naming both guilds, or a fight
 * entry showing one duel between an ally member and an enemy member. isAttackLog decides whether
 * the ally side is labelled offense or defense on title rows. On fight rows, the duel result picks
 * the background, the round markers on both sides and fixed score texts. Each row is a ScrollCell,
 * so Refresh sets every container it controls for the current row type rather than relying on its
 * earlier state.
 */
using UnityEngine;
using UnityEngine.UI;

using static Data;
using pb;
using common;
using garravex;

public class GuildBattleDuelLogBar : ScrollCell
{
    public GameObject TitleContainer = null;
    public Text AllySideText = null;
    public Text AllyGuildName = null;
    public Text EnemySideText = null;
    public Text EnemyGuildName = null;

    [Space]
    public GameObject FightInfoContainer = null;
    public GameObject WinBackground = null;
    public GameObject LoseBackground = null;
    public GameObject DrawBackground = null;

    public Text FightTime = null;
    public Text AllyUserLevel = null;
    public Text AllyUserName = null;
    public GameObject AllyFightRoundWin = null;
    public GameObject AllyFightRoundLose = null;
    public GameObject AllyFightRoundDraw = null;
    public Text AllyFightResult = null;
    public Text EnemyUserLevel = null;
    public Text EnemyUserName = null;
    public GameObject EnemyFightRoundWin = null;
    public GameObject EnemyFightRoundLose = null;
    public GameObject EnemyFightRoundDraw = null;
    public Text EnemyFightResult = null;

    public void Refresh(bool isAttackLog, GuildBattleMemberLog memberLog)
    {
        // A title row hides the fight section entirely and fills only the side labels and guild
        // names.
        if (memberLog.IsTitle)
        {
            TitleContainer.SetActive(true);
            FightInfoContainer.SetActive(false);
            // In an attack log the ally guild is the offense side. In a defense log the labels
            // swap.
            if (isAttackLog)
            {
                AllySideText.text = DbcManager.GetUIText(UIText.text_offense_side);
                EnemySideText.text = DbcManager.GetUIText(UIText.text_defense_side);
            }
            else
            {
                AllySideText.text = DbcManager.GetUIText(UIText.text_defense_side);
                EnemySideText.text = DbcManager.GetUIText(UIText.text_offense_side);
            }
            // The ally guild name always comes from the player's own guild. The enemy guild name
            // comes from the log entry.
            AllyGuildName.text = PlayerDataMgr.User.GuildInfo.Name;
            EnemyGuildName.text = memberLog.EnemyGuildName;
        }
        else
        {
            TitleContainer.SetActive(false);
            FightInfoContainer.SetActive(true);
            // All backgrounds and markers are hidden first, so a row that last showed another
            // result keeps only the markers for this one.
            WinBackground.SetActive(false);
            LoseBackground.SetActive(false);
            DrawBackground.SetActive(false);
            AllyFightRoundWin.SetActive(false);
            AllyFightRoundLose.SetActive(false);
            AllyFightRoundDraw.SetActive(false);
            EnemyFightRoundWin.SetActive(false);
            EnemyFightRoundLose.SetActive(false);
            EnemyFightRoundDraw.SetActive(false);
            // A result other than win, lose or draw leaves every marker hidden and both result
            // texts unchanged.
            switch (memberLog.DuelLog.DuelResult)
            {
                case commdef.BATTLE_RESULT.BR_WIN:
                    WinBackground.SetActive(true);
                    AllyFightRoundWin.SetActive(true);
                    EnemyFightRoundLose.SetActive(true);
                    // The scores are fixed by the result, from the ally's side: win is 2 to 0,
                    // lose is 0 to 2, draw is 1 to 1. The enemy text shows the same pair mirrored.
                    AllyFightResult.text = string.Format(DbcManager.GetUIText(UIText.text_xxx_win_xxx_lose), 2, 0);
                    EnemyFightResult.text = string.Format(DbcManager.GetUIText(UIText.text_xxx_win_xxx_lose), 0, 2);
                    break;
                case commdef.BATTLE_RESULT.BR_LOSE:
                    LoseBackground.SetActive(true);
                    AllyFightRoundLose.SetActive(true);
                    EnemyFightRoundWin.SetActive(true);
                    AllyFightResult.text = string.Format(DbcManager.GetUIText(UIText.text_xxx_win_xxx_lose), 0, 2);
                    EnemyFightResult.text = string.Format(DbcManager.GetUIText(UIText.text_xxx_win_xxx_lose), 2, 0);
                    break;
                case commdef.BATTLE_RESULT.BR_DRAW:
                    DrawBackground.SetActive(true);
                    AllyFightRoundDraw.SetActive(true);
                    EnemyFightRoundDraw.SetActive(true);
                    AllyFightResult.text = string.Format(DbcManager.GetUIText(UIText.text_xxx_win_xxx_lose), 1, 1);
                    EnemyFightResult.text = string.Format(DbcManager.GetUIText(UIText.text_xxx_win_xxx_lose), 1, 1);
                    break;
            }
            // The fight time is shown relative to the current UTC time, not as a clock time.
            FightTime.text = Logic.GetTimeAgo(PlayerDataMgr.GetUtcNow(), memberLog.DuelLog.FightUtc);
            AllyUserLevel.text = "Lv." + memberLog.DuelLog.MemberLevel;
            AllyUserName.text = memberLog.DuelLog.MemberName;
            EnemyUserLevel.text = "Lv." + memberLog.DuelLog.EnemyLevel;
            EnemyUserName.text = memberLog.DuelLog.EnemyName;
        }
    }
}
