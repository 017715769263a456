/*
 * List cell for a guild battle member. It looks the member up in the player's guild roster, fills
 * the shared bar fields, and shows remaining fight times only for attackers.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildBattleMemberBar : GuildBattleMemberBarBase {

  public GuildFightTimes FightTimes;

  protected override void OnStart() {}

  public void Refresh(GuildBattleMemberInfo battleMemberInfo) {
    GuildInfo.MemberInfo memberInfo;
    if (Data.PlayerDataMgr.User.GuildInfo.UserId2MemberInfo.TryGetValue(battleMemberInfo.Id, out memberInfo)) {
      BaseRefresh(memberInfo.Id, memberInfo.Level, memberInfo.Name, memberInfo.Position,
                  memberInfo.ArenaLevel, battleMemberInfo.IsDefenser);
    } else {
      // A member missing from the roster gets id 0, which makes the base class ignore battle-info
      // clicks.
      mMemberId = 0L;
    }

    if (battleMemberInfo.IsAttacker) {
      FightTimes.gameObject.SetActive(true);
      FightTimes.Refresh(battleMemberInfo.RemainFightTimes);
    } else {
      FightTimes.gameObject.SetActive(false);
    }
  }

}
