/*
 * Adds the leadership badge to the shared user-row display. MemberRefresh passes the common fields
 * to BaseRefresh and then shows at most one of the leader or vice-leader icons for the given
 * position.
 */
using System;
using UnityEngine;
using static Data;
using garravex;
using commdef;

public abstract class GuildMemberBarBase : GuildUserBarBase {

    public GameObject LeaderIcon;
    public GameObject ViceLeaderIcon;

    protected void MemberRefresh(Int32 arenaScore, ARENA_LEVEL arenaLevel, Int32 memberLevel, String memberName, Boolean isOnline, Int64 recentLoginUtc, GUILD_POSITION position) {
        BaseRefresh(arenaScore, arenaLevel, memberLevel, memberName, isOnline, recentLoginUtc);
        switch (position) {
            case GUILD_POSITION.GP_LEADER: {    // 会长
                    LeaderIcon.SetActive(true);
                    ViceLeaderIcon.SetActive(false);
                }
                break;

            case GUILD_POSITION.GP_VICE_LEADER: {   // 副会长
                    LeaderIcon.SetActive(false);
                    ViceLeaderIcon.SetActive(true);
                }
                break;

            // Every other position hides both badges, so a row refreshed with a new member clears
            // any earlier badge.
            default: {  // 其它
                    LeaderIcon.SetActive(false);
                    ViceLeaderIcon.SetActive(false);
                }
                break;
        }
    }
}
