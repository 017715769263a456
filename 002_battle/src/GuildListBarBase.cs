/*
 * An abstract scroll cell that renders a recommended guild's text fields. It hands the record to
 * the subclass through GuildUpdate so the subclass buttons can use it later.
 */
using pb;
using UnityEngine;
using UnityEngine.UI;

public abstract class GuildListBarBase : ScrollCell
{
    public Text GuildName;
    public Text GuildMemberCount;
    public Text GuildMemberMaxCount;
    public Text LeaderLevel;
    public Text LeaderName;
    public Text GuildIntroduction;

    public void Refresh(pb.common.RecommendGuild pbGuild)
    {
        GuildUpdate(pbGuild);
        GuildName.text = pbGuild.guild_name;
        GuildMemberCount.text = pbGuild.member_count.ToString();
        garravex.Config config = DbcManager.GetConfig();
        // The maximum comes from config rather than from the record, so every row shows the same
        // cap.
        GuildMemberMaxCount.text = config.guild_member_count_max.ToString();
        // For example, a leader_level of 12 displays as "Lv.12".
        LeaderLevel.text = "Lv." + pbGuild.leader_level;
        LeaderName.text = pbGuild.leader_name;
        GuildIntroduction.text = pbGuild.guild_introduction;
    }

    protected abstract void GuildUpdate(pb.common.RecommendGuild pbGuild);
}
