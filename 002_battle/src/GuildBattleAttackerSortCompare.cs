/*
 * Orders guild battle members: attackers before non-attackers, then higher arena score first, then
 * lower Id. Scores are looked up by member Id in the current user's guild member table on every
 * comparison.
 */
using static Data;
using System.Collections.Generic;
public class GuildBattleAttackerSortCompare : IComparer<GuildBattleMemberInfo> {
    public int Compare(GuildBattleMemberInfo a, GuildBattleMemberInfo b) {
        if (a.IsAttacker) {
            if (!b.IsAttacker) {
                return -1;
            } else {
                GuildInfo.MemberInfo A, B;
                PlayerDataMgr.User.GuildInfo.UserId2MemberInfo.TryGetValue(a.Id, out A);
                PlayerDataMgr.User.GuildInfo.UserId2MemberInfo.TryGetValue(b.Id, out B);
                // A negative result puts a first, so scores 900 and 700 return -1 and the 900
                // member leads.
                if (A.ArenaScore > B.ArenaScore) {
                    return -1;
                } else if (A.ArenaScore < B.ArenaScore) {
                    return 1;
                } else {
                    // Tied scores fall back to ascending Id.
                    if (a.Id < b.Id)
                        return -1;
                    else if (a.Id > b.Id)
                        return 1;
                }
            }
        } else {
            if (b.IsAttacker) {
                return 1;
            } else {
                // Neither is an attacker, so the same score-then-Id ranking applies.
                GuildInfo.MemberInfo A, B;
                PlayerDataMgr.User.GuildInfo.UserId2MemberInfo.TryGetValue(a.Id, out A);
                PlayerDataMgr.User.GuildInfo.UserId2MemberInfo.TryGetValue(b.Id, out B);
                if (A.ArenaScore > B.ArenaScore) {
                    return -1;
                } else if (A.ArenaScore < B.ArenaScore) {
                    return 1;
                } else {
                    if (a.Id < b.Id)
                        return -1;
                    else if (a.Id > b.Id)
                        return 1;
                }
            }
        }
        // Reached only for equal scores and equal Ids.
        return 0;
    }
}
