/*
 * Orders guild members by position, then arena score, then level, all descending, and last by id
 * ascending, so distinct members never compare equal.
 */
using System.Collections.Generic;
using commdef;

public class GuildMemberSortCompare : IComparer<GuildInfo.MemberInfo> {

    public int Compare(GuildInfo.MemberInfo a, GuildInfo.MemberInfo b) {
        if (a.Position > b.Position) {
            return -1;
        } else if (a.Position < b.Position) {
            return 1;
        }
        if (a.ArenaScore > b.ArenaScore) {
            return -1;
        } else if (a.ArenaScore < b.ArenaScore) {
            return 1;
        }
        if (a.Level > b.Level) {
            return -1;
        } else if (a.Level < b.Level) {
            return 1;
        }
        // For example, two members tied on position, score and level with ids 5 and 9 are ordered
        // with 5 first.
        if (a.Id < b.Id) {
            return -1;
        } else if (a.Id > b.Id) {
            return 1;
        }
        return 0;
    }
}
