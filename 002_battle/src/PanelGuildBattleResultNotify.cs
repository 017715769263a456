/*
 * Shows the outcome of one guild battle from an S_BATTLE_END_NOTIFY passed in through InvokeArgs.
 * On a win it shows the win texts and the points gained; on a loss it shows the loss texts and the
 * points lost. The score shown is the score before the battle, worked out from the current score
 * and the reward. The close button does nothing until LOCK_TIME has passed since OnStart.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PanelGuildBattleResultNotify : PanelNormal
{
    /// <summary>
    /// Compared against Environment.TickCount values, which are in milliseconds.
    /// </summary>
    const int LOCK_TIME = 3000;

    public GameObject WinText;
    public GameObject LoseText;

    public Text ChallengeSuccessText;
    public Text ChallengeFailureText;

    public Text GuildScoreText;
    public Text GuildScore;
    public Text GainGuildScore;
    public Text LostGuildScore;

    public Button CloseBtn;

    int mLockStartTime;

    protected override void OnStart()
    {
        GuildScoreText.text =  DbcManager.GetUIText(garravex.UIText.text_guild_battle_result_gain_score);
        CloseBtn.onClick.AddListener(OnCloseClick);

        // 设置部分战报信息缓冲时间
        mLockStartTime = Environment.TickCount;
        InvokeArgs<pb.guild.S_BATTLE_END_NOTIFY>(OnOpen);
    }

    void OnOpen(pb.guild.S_BATTLE_END_NOTIFY msg)
    {
        if (msg.is_victory)
        {
            WinText.SetActive(true);
            LoseText.SetActive(false);

            ChallengeSuccessText.gameObject.SetActive(true);
            ChallengeFailureText.gameObject.SetActive(false);
            GainGuildScore.gameObject.SetActive(true);
            LostGuildScore.gameObject.SetActive(false);

            ChallengeSuccessText.text = string.Format(DbcManager.GetUIText(garravex.UIText.text_guild_battle_victory_notify), msg.opponent_guild_name);
            // Shows the score before the win. For example, a current score of 1200 with a reward
            // of 50 is shown as 1150, followed by (+50).
            GuildScore.text = (msg.current_guild_score - msg.guild_score_reward).ToString();
            GainGuildScore.text = string.Format("(+{0})", msg.guild_score_reward);
        }
        else
        {
            WinText.SetActive(false);
            LoseText.SetActive(true);

            ChallengeSuccessText.gameObject.SetActive(false);
            ChallengeFailureText.gameObject.SetActive(true);
            GainGuildScore.gameObject.SetActive(false);
            LostGuildScore.gameObject.SetActive(true);

            ChallengeFailureText.text = string.Format(DbcManager.GetUIText(garravex.UIText.text_guild_battle_defeated_notify), msg.opponent_guild_name);
            // On a loss guild_score_reward is the amount lost, so it is added back. For example, a
            // current score of 1150 with 50 lost is shown as 1200, followed by (-50).
            GuildScore.text = (msg.current_guild_score + msg.guild_score_reward).ToString();
            LostGuildScore.text = string.Format("(-{0})", msg.guild_score_reward);
        }
    }

    void OnCloseClick()
    {
        // 战报信息缓冲时间检测
        if (!Utility.IsTimeUp(Environment.TickCount, mLockStartTime, LOCK_TIME))
            return;

        // Only reached after the lock period. Earlier clicks return above and leave the result on
        // screen.
        GameUI.Close(DbcPanel.id);
    }
}
