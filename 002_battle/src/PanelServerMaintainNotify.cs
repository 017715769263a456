/*
 * Banner that shows the server maintenance notice and closes itself once its animation has played
 * through.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using pb;

public class PanelServerMaintainNotify : PanelNormal
{
    public Animator AnimatorCtrl;
    public Text Content;

    private float mEndTime;

	void Update ()
	{
	    if (Time.time >= mEndTime)
	    {
	        GameUI.Close(DbcPanel.id);
	    }
	}

    protected override void OnStart()
    {
        // Seconds until maintenance starts, shown in whole minutes by integer division: 150 s left
        // with a 5400 s duration gives 2 and 90. Below 60 s, including a start that has already
        // passed, the shorter text with only the duration is used.
        long remainSecond = Data.PlayerDataMgr.User.ServerMaintainInfo.StartUtc - Data.PlayerDataMgr.GetUtcNow();
        if (remainSecond < 60)
        {
            Content.text = string.Format(DbcManager.GetUIText(garravex.UIText.text_server_maintain_notice_2), Data.PlayerDataMgr.User.ServerMaintainInfo.DurationSecond / 60);
        }
        else
        {
            Content.text = string.Format(DbcManager.GetUIText(garravex.UIText.text_server_maintain_notice_1), remainSecond / 60, Data.PlayerDataMgr.User.ServerMaintainInfo.DurationSecond / 60);
        }

        float animLen = 0.0f;

        // The length is divided by speed to get real seconds; with no controller the length stays
        // 0, and Update closes the panel on the next frame.
        if (null != AnimatorCtrl.runtimeAnimatorController)
        {
            animLen = common.Logic.GetAnimationLength(AnimatorCtrl, "maintain_notify") / AnimatorCtrl.speed;

            // 播放状态
            AnimatorCtrl.Play("maintain_notify", 0, 0.0f);
        }

        mEndTime = Time.time + animLen;
    }
}
