/*
 * A member row for a guild info view that passes the protobuf member fields straight into the
 * shared MemberRefresh display, with no start-up wiring.
 */
using pb;
using UnityEngine;
using UnityEngine.UI;

public class GuildInfoMemberBar : GuildMemberBarBase
{
    public void Refresh(pb.common.GuildMemberInfo pbMemberInfo)
    {
        MemberRefresh(
            pbMemberInfo.arena_score,
            pbMemberInfo.arena_level,
            pbMemberInfo.user_level,
            pbMemberInfo.user_name,
            pbMemberInfo.is_online,
            pbMemberInfo.recent_login_utc,
            pbMemberInfo.position);
    }

    protected override void OnStart()
    {
    }
}
