/*
 * Shows one guild member row in the guild battle enrollment list, with check, uncheck and locked
 * buttons. The base class draws the shared member fields. This class adds the arena score and the
 * selection state. The isOn and isLocked setters each store a flag and redraw through
 * ToggleUpdate, and locked takes priority over on. Clicks forward the member id through callbacks
 * that the owner must assign.
 */
using UnityEngine;
using UnityEngine.UI;

using static Data;
using pb;
using common;
using garravex;

public class GuildBattleEnrollBar : GuildBattleMemberBarBase
{
    public Text ArenaScore = null;
    public GameObject UnselectedMask = null;
    public Button CheckBtn = null;
    public Button UncheckBtn = null;
    public Button LockedBtn = null;

    private bool mIsOn = false;
    private bool mIsLocked = false;

    public Callback<long> onCheckCall = null;
    public Callback<long> onUncheckCall = null;
    public Callback<long> onLockedCall = null;

    protected override void OnStart()
    {
        CheckBtn.onClick.AddListener(OnCheckClick);
        UncheckBtn.onClick.AddListener(OnUncheckClick);
        LockedBtn.onClick.AddListener(OnLockedClick);
    }

    public bool isOn
    {
        set { SetOn(value); }
    }

    public bool isLocked
    {
        set { SetLocked(value); }
    }

    public void Refresh(GuildBattleMemberInfo battleMemberInfo)
    {
        GuildInfo.MemberInfo memberInfo = null;
        // The member is looked up in the player's guild by the battle member id. If it is not
        // found, mMemberId is set to 0, which makes the check and uncheck buttons do nothing.
        if (PlayerDataMgr.User.GuildInfo.UserId2MemberInfo.TryGetValue(battleMemberInfo.Id, out memberInfo))
        {
            ArenaScore.text = memberInfo.ArenaScore.ToString();
            BaseRefresh(memberInfo.Id, memberInfo.Level, memberInfo.Name,
                    memberInfo.Position, memberInfo.ArenaLevel, battleMemberInfo.IsDefenser);
        }
        else
        {
            //没有该成员
            mMemberId = 0;
        }
    }

    void SetOn(bool value)
    {
        mIsOn = value;
        ToggleUpdate();
    }

    void SetLocked(bool value)
    {
        mIsLocked = value;
        ToggleUpdate();
    }

    /// <summary>
    /// A locked row shows only the locked button and the mask, whatever its on flag is. An unlocked
    /// row shows the mask only when it is not selected.
    /// </summary>
    void ToggleUpdate()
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

    void OnCheckClick()
    {
        // A member id of 0 means no member was found, and the tap is ignored.
        if (mMemberId != 0)
        {
            onCheckCall(mMemberId);
        }
    }

    void OnUncheckClick()
    {
        if (mMemberId != 0)
        {
            onUncheckCall(mMemberId);
        }
    }

    void OnLockedClick()
    {
        // The locked callback is called without checking the id, so it can receive 0.
        onLockedCall(mMemberId);
    }
}
