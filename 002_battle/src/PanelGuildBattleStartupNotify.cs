/*
 * Shows a timed notice that a guild battle has started, filled with the guild name passed in when
 * the panel opens. OnOpen sets the text, plays the notify animation and works out an end time, and
 * Update closes the panel once that time is reached.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 公会战开始提示
/// </summary>
public class PanelGuildBattleStartupNotify : PanelNormal
{
    public Animator AnimatorCtrl;
    /// <summary>文本:内容</summary>
    public Text Content;

    // 关闭时间
    float mEndTime;

    #region 系统函数
    void Update()
    {
        // Before OnOpen has run, mEndTime is zero, so the panel could close on its first Update if
        // that comes first.
        if (Time.time >= mEndTime)
        {
            GameUI.Close(DbcPanel.id);
        }
    }

    protected override void OnStart()
    {
        // 界面参数
        InvokeArgs<string>(OnOpen);
    }
    #endregion

    #region 事件响应
    void OnOpen(string guildName)
    {
        Content.text = string.Format(DbcManager.GetUIText(garravex.UIText.text_guild_battle_start_notify), guildName);

        var duration = 0f;
        if (null != AnimatorCtrl.runtimeAnimatorController)
        {
            // The clip length is divided by the animator speed; for example, a 2-second clip at
            // speed 2 gives 1 second.
            duration = common.Logic.GetAnimationLength(AnimatorCtrl, "system_notify") / AnimatorCtrl.speed;
            AnimatorCtrl.Play("system_notify", 0, 0);
        }
        // Without an animator controller the duration stays 0, so the panel closes on the next
        // Update.
        mEndTime = Time.time + duration;
    }
    #endregion
}
