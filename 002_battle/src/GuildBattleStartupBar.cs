/*
 * Member cell for choosing battle participants. It reuses the base member display, shows fight
 * times for attackers, and adds check, uncheck and locked buttons. The isOn and isLocked setters
 * store state and redraw the buttons, and clicks report the member id through callbacks the owner
 * assigns.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildBattleStartupBar : GuildBattleMemberBarBase {

  public GuildFightTimes FightTimes;
  public GameObject UnselectedMask;
  public Button CheckBtn;
  public Button UncheckBtn;
  public Button LockedBtn;

  public bool isOn {
    set { SetOn(value); }
  }

  public bool isLocked {
    set { SetLocked(value); }
  }

  private bool mIsOn;
  private bool mIsLocked;

  public Callback<long> onCheckCall;
  public Callback<long> onUncheckCall;
  public Callback<long> onLockedCall;

  protected override void OnStart() {
    CheckBtn.onClick.AddListener(OnCheckClick);
    UncheckBtn.onClick.AddListener(OnUncheckClick);
    LockedBtn.onClick.AddListener(OnLockedClick);
  }

  /// <summary>
  /// Same roster lookup as GuildBattleMemberBar; a member missing from the roster clears the id.
  /// </summary>
  public void Refresh(GuildBattleMemberInfo battleMemberInfo) {
    GuildInfo.MemberInfo memberInfo;
    if (Data.PlayerDataMgr.User.GuildInfo.UserId2MemberInfo.TryGetValue(battleMemberInfo.Id, out memberInfo)) {
      BaseRefresh(memberInfo.Id, memberInfo.Level, memberInfo.Name, memberInfo.Position, memberInfo.ArenaLevel,
                  battleMemberInfo.IsDefenser);
    } else {
      mMemberId = 0L;
    }

    if (battleMemberInfo.IsAttacker) {
      FightTimes.gameObject.SetActive(true);
      FightTimes.Refresh(battleMemberInfo.RemainFightTimes);
    } else {
      FightTimes.gameObject.SetActive(false);
    }
  }

  private void SetOn(bool value) {
    mIsOn = value;
    ToggleUpdate();
  }

  private void SetLocked(bool value) {
    mIsLocked = value;
    ToggleUpdate();
  }

  /// <summary>
  /// Locked overrides on: a locked cell shows only the locked button and the mask, whatever mIsOn
  /// is. Otherwise on shows uncheck without the mask, and off shows check with the mask.
  /// </summary>
  private void ToggleUpdate() {
    if (mIsLocked) {
      UnselectedMask.SetActive(true);
      CheckBtn.gameObject.SetActive(false);
      UncheckBtn.gameObject.SetActive(false);
      LockedBtn.gameObject.SetActive(true);
    } else {
      if (mIsOn) {
        UnselectedMask.SetActive(false);
        CheckBtn.gameObject.SetActive(false);
        UncheckBtn.gameObject.SetActive(true);
      } else {
        UnselectedMask.SetActive(true);
        CheckBtn.gameObject.SetActive(true);
        UncheckBtn.gameObject.SetActive(false);
      }
      LockedBtn.gameObject.SetActive(false);
    }
  }

  /// <summary>
  /// Check and uncheck are ignored when no member is bound (id 0).
  /// </summary>
  void OnCheckClick() {
    if (mMemberId != 0L) {
      onCheckCall(mMemberId);
    }
  }

  void OnUncheckClick() {
    if (mMemberId != 0L) {
      onUncheckCall(mMemberId);
    }
  }

  /// <summary>
  /// Unlike check and uncheck, this passes the id even when it is 0.
  /// </summary>
  void OnLockedClick() {
    onLockedCall(mMemberId);
  }

}
