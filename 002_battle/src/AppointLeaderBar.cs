/*
 * Two member rows for the leader-appointment screens, and both fill their shared display through
 * MemberRefresh. AppointLeaderBar is a single toggle that carries the member id and shows an alert
 * when it is pressed while locked. AppointViceLeaderBar keeps an on flag and a locked flag set by
 * its owner, and shows one of three button states from them. It reports check and uncheck clicks
 * back through callbacks that carry the member id.
 */
using pb;
using UnityEngine;
using UnityEngine.UI;

public class AppointLeaderBar: GuildMemberBarBase
{
    public UIToggle BarToggle;
    public void Refresh(GuildInfo.MemberInfo memberInfo)
    {
        // The member id is stored on the toggle as its data, and this bar keeps no other copy of
        // it.
        BarToggle.data = memberInfo.Id;
        MemberRefresh(
            memberInfo.ArenaScore,
            memberInfo.ArenaLevel,
            memberInfo.Level,
            memberInfo.Name,
            memberInfo.IsOnline,
            memberInfo.RecentLoginUtc,
            memberInfo.Position);
    }

    protected override void OnStart()
    {
        BarToggle.onLocked.AddListener(OnLocked);
    }

    /// <summary>
    /// Fires when the toggle is pressed while locked, and shows the same cannot-appoint-yourself
    /// alert whichever member is on the bar.
    /// </summary>
    private void OnLocked(object data)
    {
        GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_cannot_appoint_yourself_leader));
    }
}

public class AppointViceLeaderBar : GuildMemberBarBase
{
    public GameObject UnselectedMask;
    public Button CheckBtn;
    public Button UncheckBtn;
    public Button LockedBtn;

    /// <summary>
    /// Both flags feed ToggleUpdate, and the locked flag takes priority over the on flag.
    /// </summary>
    private bool mIsOn;
    private bool mIsLocked;
    private long mMemberId;
    
    /// <summary>
    /// Write-only, and each assignment redraws the buttons at once through ToggleUpdate.
    /// </summary>
    public bool isOn
    {
        set { SetOn(value); }
    }
    
    public bool isLocked
    {
        set { SetLocked(value); }
    }

    /// <summary>
    /// Assigned by the owner and invoked without a null check, so they must be set before the check
    /// or uncheck buttons can be clicked.
    /// </summary>
    public Callback<long> onCheckCall;
    public Callback<long> onUncheckCall;

    protected override void OnStart()
    {
        CheckBtn.onClick.AddListener(OnCheckClick);
        UncheckBtn.onClick.AddListener(OnUncheckClick);
        LockedBtn.onClick.AddListener(OnLockedClick);
    }
    
    public void Refresh(GuildInfo.MemberInfo memberInfo)
    {
        mMemberId = memberInfo.Id;
        MemberRefresh(
            memberInfo.ArenaScore,
            memberInfo.ArenaLevel,
            memberInfo.Level,
            memberInfo.Name,
            memberInfo.IsOnline,
            memberInfo.RecentLoginUtc,
            memberInfo.Position);
    }

    private void SetOn(bool value)
    {
        mIsOn = value;
        ToggleUpdate();
    }
    
    private void SetLocked(bool value)
    {
        mIsLocked = value;
        ToggleUpdate();
    }
    
    /// <summary>
    /// There are three states. Locked shows the mask and only the locked button. On hides the mask
    /// and shows uncheck. Off shows the mask and check. For example, isLocked false with isOn true
    /// leaves only the uncheck button visible and the mask hidden.
    /// </summary>
    private void ToggleUpdate()
    {
        if (mIsLocked)
        {
            UnselectedMask.SetActive(true);
            CheckBtn.gameObject.SetActive(false);
            UncheckBtn.gameObject.SetActive(false);
            LockedBtn.gameObject.SetActive(true);
        }
        else
        {
            if (mIsOn)
            {
                UnselectedMask.SetActive(false);
                CheckBtn.gameObject.SetActive(false);
                UncheckBtn.gameObject.SetActive(true);
            }
            else
            {
                UnselectedMask.SetActive(true);
                CheckBtn.gameObject.SetActive(true);
                UncheckBtn.gameObject.SetActive(false);
            }
            LockedBtn.gameObject.SetActive(false);
        }
    }
    
    private void OnCheckClick()
    {
        onCheckCall.Invoke(mMemberId);
    }
    
    private void OnUncheckClick()
    {
        onUncheckCall.Invoke(mMemberId);
    }

    private void OnLockedClick()
    {
        // The player's own bar gets the self-appointment alert. Any other locked bar gets an alert
        // formatted with guild_vice_leader_count_max from config.
        if (mMemberId == Data.PlayerDataMgr.User.Id)
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_cannot_appoint_yourself_vice_leader));
        }
        else
        {
            garravex.Config config = DbcManager.GetConfig();
            GameUI.Open(garravex.PanelId.alert, string.Format(
                DbcManager.GetUIText(garravex.UIText.alert_has_selected_xxx_vice_leader),
                config.guild_vice_leader_count_max));    
        }
    }
}
