// Stand-in server: guilds (recommend, search, query, apply and cancel, make, requests, members and positions, quit,
// disband, introduction and notice, aid cards). A guild is shared by its members: the World keeps one record per
// guild, built from the players' seeded guild data and the data file's "guilds" (guilds of players that are not
// seeded as players), and copies it into every member's S_INIT_DATA on each change. Members who are online get
// the pushes their client reads; the requester gets the reply last.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Guild
    {
        public pb.common.GuildInfo Info;
        public List<pb.common.GuildMemberInfo> Members = new List<pb.common.GuildMemberInfo>();
        public List<pb.common.GuildRequestInfo> Requests = new List<pb.common.GuildRequestInfo>();
        /// <summary>Defense rounds of members that are not seeded players (the data file's "defense", keyed by user id).</summary>
        public JObject Defense;

        public pb.common.GuildMemberInfo Member(long userId) { return Members.Find(x => x.user_id == userId); }

        public pb.common.GuildMemberInfo Leader() { return Members.Find(x => x.position == commdef.GUILD_POSITION.GP_LEADER); }
    }

    public partial class Player
    {
        /// <summary>The guild this player has applied to (0 none), and when a quit guild lets the player apply again.</summary>
        public long ApplyingGuildId;
        public long QuitCooldownUtc;
    }

    public partial class World
    {
        Dictionary<long, Guild> mGuilds;
        long mNextGuildId = 1;

        public Dictionary<long, Guild> Guilds
        {
            get
            {
                if (mGuilds != null) return mGuilds;
                mGuilds = new Dictionary<long, Guild>();
                foreach (Player p in Players.Values)
                {
                    if (p.Data == null || p.Data.guild_info == null || p.Data.guild_info.guild_id == 0 || mGuilds.ContainsKey(p.Data.guild_info.guild_id) || p.Data.guild_member.Count == 0) continue;
                    Guild g = new Guild { Info = p.Data.guild_info };
                    g.Members.AddRange(p.Data.guild_member);
                    g.Requests.AddRange(p.Data.guild_request);
                    mGuilds[g.Info.guild_id] = g;
                }
                JArray seeded = Seed == null ? null : Seed["guilds"] as JArray;
                if (seeded != null)
                {
                    foreach (JToken t in seeded)
                    {
                        Guild g = new Guild { Info = t["guild_info"].ToObject<pb.common.GuildInfo>(), Defense = t["defense"] as JObject };
                        if (t["guild_member"] != null) g.Members.AddRange(t["guild_member"].ToObject<List<pb.common.GuildMemberInfo>>());
                        if (t["guild_request"] != null) g.Requests.AddRange(t["guild_request"].ToObject<List<pb.common.GuildRequestInfo>>());
                        if (!mGuilds.ContainsKey(g.Info.guild_id)) mGuilds[g.Info.guild_id] = g;
                    }
                }
                foreach (Guild g in mGuilds.Values)
                {
                    mNextGuildId = Math.Max(mNextGuildId, g.Info.guild_id + 1);
                    foreach (pb.common.GuildRequestInfo r in g.Requests)
                    {
                        Player p = FindPlayer(r.user_id);
                        if (p != null) p.ApplyingGuildId = g.Info.guild_id;
                    }
                    SyncGuild(g);
                }
                return mGuilds;
            }
        }

        /// <summary>The guild the player is a member of, or null.</summary>
        public Guild GuildOf(Player p)
        {
            foreach (Guild g in Guilds.Values) if (g.Member(p.Data.user_id) != null) return g;
            return null;
        }

        /// <summary>Refreshes the members' records from their players and copies the guild into each member's data.</summary>
        public void SyncGuild(Guild g)
        {
            foreach (pb.common.GuildMemberInfo m in g.Members)
            {
                Player p = FindPlayer(m.user_id);
                if (p == null || p.Data == null) continue;
                m.user_name = p.Data.name;
                m.user_level = p.Data.level;
                m.is_online = p.Game != null;
                if (p.Data.current_rank != null) { m.arena_level = p.Data.current_rank.arena_level; m.arena_score = p.Data.current_rank.arena_point; }
            }
            foreach (pb.common.GuildMemberInfo m in g.Members)
            {
                Player p = FindPlayer(m.user_id);
                if (p == null || p.Data == null) continue;
                p.Data.guild_info = g.Info;
                p.Data.guild_member.Clear();
                p.Data.guild_member.AddRange(g.Members);
                p.Data.guild_request.Clear();
                p.Data.guild_request.AddRange(g.Requests);
            }
        }

        /// <summary>Sends a message to every online member of the guild except one user (0 none).</summary>
        public void SendGuild<T>(Guild g, long except, pb.OPCODE op, T msg)
        {
            foreach (pb.common.GuildMemberInfo m in g.Members)
            {
                Player p = FindPlayer(m.user_id);
                if (m.user_id != except && p != null && p.Game != null) p.Game.Send(op, msg);
            }
        }

        /// <summary>Leaves the player's data without a guild.</summary>
        public void ClearGuild(Player p)
        {
            p.Data.guild_info = null;
            p.Data.guild_member.Clear();
            p.Data.guild_request.Clear();
            p.Data.guild_aid_card.Clear();
            if (p.Game != null) p.Game.Send(pb.OPCODE.GUILD_S_LEAVE_GUILD, new pb.guild.S_LEAVE_GUILD());
        }

        public long NewGuildId() { return mNextGuildId++; }
    }

    public static partial class Handlers
    {
        static pb.common.RecommendGuild GuildRecommend(Guild g)
        {
            pb.common.GuildMemberInfo leader = g.Leader();
            return new pb.common.RecommendGuild
            {
                guild_id = g.Info.guild_id, guild_name = g.Info.guild_name, member_count = g.Members.Count,
                guild_introduction = g.Info.guild_introduction,
                leader_name = leader == null ? "" : leader.user_name, leader_level = leader == null ? 0 : leader.user_level,
            };
        }

        static pb.common.GuildMemberInfo GuildMemberOf(Player p, commdef.GUILD_POSITION position)
        {
            return new pb.common.GuildMemberInfo
            {
                user_id = p.Data.user_id, user_name = p.Data.name, user_level = p.Data.level, position = position,
                arena_score = p.Data.current_rank == null ? 0 : p.Data.current_rank.arena_point,
                arena_level = p.Data.current_rank == null ? default(commdef.ARENA_LEVEL) : p.Data.current_rank.arena_level,
                is_online = p.Game != null, recent_login_utc = World.UtcNow(),
            };
        }

        /// <summary>The aid card a member lends: the main card of a seeded player.</summary>
        static pb.common.AidCard GuildAidCard(Player p)
        {
            pb.common.Card card = p.Data.card_in_bag.Find(x => x.id == p.Data.main_card_id);
            if (card == null) return null;
            pb.common.AidCard aid = new pb.common.AidCard
            {
                user_id = p.Data.user_id, user_name = p.Data.name, user_level = p.Data.level, template_id = card.template_id,
                star = card.star, awakened = card.awakened, level = card.level, base_attr = card.base_attr, extra_attr = card.extra_attr, spells = card.spells,
            };
            aid.rune.AddRange(card.rune);
            return aid;
        }

        /// <summary>Sends the guild as a whole to a player who just joined or made it, with the members' aid cards.</summary>
        static void GuildEnter(World w, Guild g, Player p)
        {
            p.ApplyingGuildId = 0;
            w.SyncGuild(g);
            p.Data.guild_aid_card.Clear();
            foreach (pb.common.GuildMemberInfo m in g.Members)
            {
                Player other = w.FindPlayer(m.user_id);
                pb.common.AidCard aid = other == null || other == p ? null : GuildAidCard(other);
                if (aid != null) p.Data.guild_aid_card.Add(aid);
            }
            if (p.Game == null) return;
            pb.guild.S_ENTER_GUILD enter = new pb.guild.S_ENTER_GUILD { guild_info = g.Info };
            enter.guild_member.AddRange(g.Members);
            enter.guild_request.AddRange(g.Requests);
            p.Game.Send(pb.OPCODE.GUILD_S_ENTER_GUILD, enter);
            pb.guild.S_AID_UPDATE aids = new pb.guild.S_AID_UPDATE();
            aids.aid_card.AddRange(p.Data.guild_aid_card);
            p.Game.Send(pb.OPCODE.GUILD_S_AID_UPDATE, aids);
        }

        /// <summary>Takes a member out: the others see the removal and lose the member's aid card; the member leaves.</summary>
        static void GuildRemove(World w, Guild g, long userId)
        {
            g.Members.RemoveAll(x => x.user_id == userId);
            w.SyncGuild(g);
            pb.guild.S_REMOVE_MEMBER removed = new pb.guild.S_REMOVE_MEMBER();
            removed.user_id.Add(userId);
            w.SendGuild(g, 0, pb.OPCODE.GUILD_S_REMOVE_MEMBER, removed);
            pb.guild.S_AID_REMOVE aid = new pb.guild.S_AID_REMOVE();
            aid.user_id.Add(userId);
            foreach (pb.common.GuildMemberInfo m in g.Members)
            {
                Player other = w.FindPlayer(m.user_id);
                if (other != null) other.Data.guild_aid_card.RemoveAll(x => x.user_id == userId);
            }
            w.SendGuild(g, 0, pb.OPCODE.GUILD_S_AID_REMOVE, aid);
            Player p = w.FindPlayer(userId);
            if (p != null) w.ClearGuild(p);
        }

        static void GuildRemoveRequest(World w, Guild g, long userId)
        {
            if (g.Requests.RemoveAll(x => x.user_id == userId) == 0) return;
            Player p = w.FindPlayer(userId);
            if (p != null && p.ApplyingGuildId == g.Info.guild_id) p.ApplyingGuildId = 0;
            w.SyncGuild(g);
            pb.guild.S_REMOVE_REQUEST msg = new pb.guild.S_REMOVE_REQUEST();
            msg.user_id.Add(userId);
            w.SendGuild(g, 0, pb.OPCODE.GUILD_S_REMOVE_REQUEST, msg);
        }

        static bool GuildManager(Guild g, Player p)
        {
            pb.common.GuildMemberInfo self = g == null ? null : g.Member(p.Data.user_id);
            return self != null && (self.position == commdef.GUILD_POSITION.GP_LEADER || self.position == commdef.GUILD_POSITION.GP_VICE_LEADER);
        }

        static void GUILD_C_REQUEST_RECOMMEND_GUILD(Client c, pb.guild.C_REQUEST_RECOMMEND_GUILD m)
        {
            pb.guild.S_REQUEST_RECOMMEND_GUILD reply = new pb.guild.S_REQUEST_RECOMMEND_GUILD();
            Guild applying;
            if (c.Player.ApplyingGuildId != 0 && c.World.Guilds.TryGetValue(c.Player.ApplyingGuildId, out applying)) reply.applying_guild = GuildRecommend(applying);
            Guild own = c.World.GuildOf(c.Player);
            int max = World.ShopConfig().guild_member_count_max;
            foreach (Guild g in c.World.Guilds.Values)
                if (g != own && g.Info.guild_id != c.Player.ApplyingGuildId && g.Members.Count < max) reply.recommend_guild.Add(GuildRecommend(g));
            c.Send(pb.OPCODE.GUILD_S_REQUEST_RECOMMEND_GUILD, reply);
        }

        static void GUILD_C_SEARCH(Client c, pb.guild.C_SEARCH m)
        {
            pb.guild.S_SEARCH reply = new pb.guild.S_SEARCH();
            Guild found = null;
            if (string.IsNullOrEmpty(m.guild_name)) reply.error_code = pb.guild.S_SEARCH.ERROR_CODE.GUILD_NAME_IS_EMPTY;
            else
            {
                foreach (Guild g in c.World.Guilds.Values)
                    if (found == null && g.Info.guild_name.IndexOf(m.guild_name, StringComparison.OrdinalIgnoreCase) >= 0) found = g;
                if (found == null) reply.error_code = pb.guild.S_SEARCH.ERROR_CODE.GUILD_NOT_EXISTS;
                else
                {
                    c.World.SyncGuild(found);
                    reply.guild_info = found.Info;
                    reply.guild_member.AddRange(found.Members);
                }
            }
            c.Send(pb.OPCODE.GUILD_S_SEARCH, reply);
        }

        static void GUILD_C_QUERY_GUILD(Client c, pb.guild.C_QUERY_GUILD m)
        {
            pb.guild.S_QUERY_GUILD reply = new pb.guild.S_QUERY_GUILD();
            Guild g;
            if (!c.World.Guilds.TryGetValue(m.guild_id, out g)) reply.error_code = pb.guild.S_QUERY_GUILD.ERROR_CODE.GUILD_NOT_EXISTS;
            else
            {
                c.World.SyncGuild(g);
                reply.guild_info = g.Info;
                reply.guild_member.AddRange(g.Members);
            }
            c.Send(pb.OPCODE.GUILD_S_QUERY_GUILD, reply);
        }

        static void GUILD_C_APPLY(Client c, pb.guild.C_APPLY m)
        {
            pb.guild.S_APPLY reply = new pb.guild.S_APPLY();
            Player p = c.Player;
            Guild g;
            if (!c.World.Guilds.TryGetValue(m.guild_id, out g)) reply.error_code = pb.guild.S_APPLY.ERROR_CODE.GUILD_NOT_EXISTS;
            else if (c.World.GuildOf(p) != null) reply.error_code = pb.guild.S_APPLY.ERROR_CODE.IN_GUILD_ALREADY;
            else if (p.ApplyingGuildId != 0 && p.ApplyingGuildId != m.guild_id) reply.error_code = pb.guild.S_APPLY.ERROR_CODE.APPLYING_OTHER_GUILD_ALREADY;
            else if (p.QuitCooldownUtc > World.UtcNow())
            {
                reply.error_code = pb.guild.S_APPLY.ERROR_CODE.QUIT_GUILD_COOLDOWN;
                reply.cooldown_end_utc = p.QuitCooldownUtc;
            }
            else
            {
                if (g.Requests.Find(x => x.user_id == p.Data.user_id) == null)
                {
                    pb.common.GuildMemberInfo me = GuildMemberOf(p, commdef.GUILD_POSITION.GP_NONE);
                    pb.common.GuildRequestInfo request = new pb.common.GuildRequestInfo
                    {
                        user_id = me.user_id, user_name = me.user_name, user_level = me.user_level, arena_score = me.arena_score,
                        arena_level = me.arena_level, is_online = true, recent_login_utc = me.recent_login_utc,
                    };
                    g.Requests.Add(request);
                    c.World.SyncGuild(g);
                    pb.guild.S_ADD_REQUEST add = new pb.guild.S_ADD_REQUEST();
                    add.guild_request.Add(request);
                    c.World.SendGuild(g, 0, pb.OPCODE.GUILD_S_ADD_REQUEST, add);
                }
                p.ApplyingGuildId = g.Info.guild_id;
                reply.applying_guild = GuildRecommend(g);
            }
            c.Send(pb.OPCODE.GUILD_S_APPLY, reply);
        }

        static void GUILD_C_CANCEL_APPLY(Client c, pb.guild.C_CANCEL_APPLY m)
        {
            Guild g;
            if (c.World.Guilds.TryGetValue(c.Player.ApplyingGuildId, out g)) GuildRemoveRequest(c.World, g, c.Player.Data.user_id);
            c.Player.ApplyingGuildId = 0;
            c.Send(pb.OPCODE.GUILD_S_CANCEL_APPLY, new pb.guild.S_CANCEL_APPLY());
        }

        static void GUILD_C_MAKE_GUILD(Client c, pb.guild.C_MAKE_GUILD m)
        {
            pb.guild.S_MAKE_GUILD reply = new pb.guild.S_MAKE_GUILD();
            garravex.Config cfg = World.ShopConfig();
            Player p = c.Player;
            bool taken = false;
            foreach (Guild other in c.World.Guilds.Values) taken |= other.Info.guild_name == m.name;
            if (c.World.GuildOf(p) != null) reply.error_code = pb.guild.S_MAKE_GUILD.ERROR_CODE.IN_GUILD_ALREADY;
            else if (p.Data.level < cfg.make_guild_need_user_level) reply.error_code = pb.guild.S_MAKE_GUILD.ERROR_CODE.USER_LEVEL_LIMIT;
            else if (p.Data.gold < cfg.make_guild_cost_gold) reply.error_code = pb.guild.S_MAKE_GUILD.ERROR_CODE.NOT_ENOUGH_GOLD;
            else if (string.IsNullOrWhiteSpace(m.name)) reply.error_code = pb.guild.S_MAKE_GUILD.ERROR_CODE.GUILD_NAME_IS_EMPTY;
            else if (string.IsNullOrWhiteSpace(m.introduction)) reply.error_code = pb.guild.S_MAKE_GUILD.ERROR_CODE.INTRODUCTION_IS_EMPTY;
            else if (taken) reply.error_code = pb.guild.S_MAKE_GUILD.ERROR_CODE.GUILD_NAME_EXISTED;
            else
            {
                Guild applying;
                if (c.World.Guilds.TryGetValue(p.ApplyingGuildId, out applying)) GuildRemoveRequest(c.World, applying, p.Data.user_id);
                p.Data.gold -= cfg.make_guild_cost_gold;
                Guild g = new Guild
                {
                    Info = new pb.common.GuildInfo
                    {
                        guild_id = c.World.NewGuildId(), guild_name = m.name, guild_level = commdef.GUILD_LEVEL.GL_COPPER,
                        guild_introduction = m.introduction, guild_notice = "", guild_rank = c.World.Guilds.Count + 1,
                    },
                };
                g.Members.Add(GuildMemberOf(p, commdef.GUILD_POSITION.GP_LEADER));
                c.World.Guilds[g.Info.guild_id] = g;
                PushUser(c);
                GuildEnter(c.World, g, p);
            }
            c.Send(pb.OPCODE.GUILD_S_MAKE_GUILD, reply);
        }

        static void GUILD_C_MODIFY_INTRODUCTION(Client c, pb.guild.C_MODIFY_INTRODUCTION m)
        {
            pb.guild.S_MODIFY_INTRODUCTION reply = new pb.guild.S_MODIFY_INTRODUCTION();
            Guild g = c.World.GuildOf(c.Player);
            if (g == null) reply.error_code = pb.guild.S_MODIFY_INTRODUCTION.ERROR_CODE.SELF_NOT_IN_GUILD;
            else if (!GuildManager(g, c.Player)) reply.error_code = pb.guild.S_MODIFY_INTRODUCTION.ERROR_CODE.NO_AUTHORITY;
            else if (string.IsNullOrWhiteSpace(m.introduction)) reply.error_code = pb.guild.S_MODIFY_INTRODUCTION.ERROR_CODE.INTRODUCTION_IS_EMPTY;
            else if (m.introduction.Length > World.ShopConfig().guild_introduction_max_length) reply.error_code = pb.guild.S_MODIFY_INTRODUCTION.ERROR_CODE.CHARACTER_LIMIT;
            else
            {
                g.Info.guild_introduction = m.introduction;
                c.World.SendGuild(g, 0, pb.OPCODE.GUILD_S_INFO_UPDATE, new pb.guild.S_INFO_UPDATE { guild_info = g.Info });
            }
            c.Send(pb.OPCODE.GUILD_S_MODIFY_INTRODUCTION, reply);
        }

        static void GUILD_C_MODIFY_NOTICE(Client c, pb.guild.C_MODIFY_NOTICE m)
        {
            pb.guild.S_MODIFY_NOTICE reply = new pb.guild.S_MODIFY_NOTICE();
            Guild g = c.World.GuildOf(c.Player);
            if (g == null) reply.error_code = pb.guild.S_MODIFY_NOTICE.ERROR_CODE.SELF_NOT_IN_GUILD;
            else if (!GuildManager(g, c.Player)) reply.error_code = pb.guild.S_MODIFY_NOTICE.ERROR_CODE.NO_AUTHORITY;
            else if (string.IsNullOrWhiteSpace(m.notice)) reply.error_code = pb.guild.S_MODIFY_NOTICE.ERROR_CODE.NOTICE_IS_EMPTY;
            else if (m.notice.Length > World.ShopConfig().guild_notice_max_length) reply.error_code = pb.guild.S_MODIFY_NOTICE.ERROR_CODE.CHARACTER_LIMIT;
            else
            {
                g.Info.guild_notice = m.notice;
                c.World.SendGuild(g, 0, pb.OPCODE.GUILD_S_INFO_UPDATE, new pb.guild.S_INFO_UPDATE { guild_info = g.Info });
            }
            c.Send(pb.OPCODE.GUILD_S_MODIFY_NOTICE, reply);
        }

        static void GUILD_C_REFUSE_REQUEST(Client c, pb.guild.C_REFUSE_REQUEST m)
        {
            pb.guild.S_REFUSE_REQUEST reply = new pb.guild.S_REFUSE_REQUEST();
            Guild g = c.World.GuildOf(c.Player);
            if (g == null) reply.error_code = pb.guild.S_REFUSE_REQUEST.ERROR_CODE.SELF_NOT_IN_GUILD;
            else if (!GuildManager(g, c.Player)) reply.error_code = pb.guild.S_REFUSE_REQUEST.ERROR_CODE.NO_AUTHORITY;
            else GuildRemoveRequest(c.World, g, m.user_id);
            c.Send(pb.OPCODE.GUILD_S_REFUSE_REQUEST, reply);
        }

        static void GUILD_C_REFUSE_REQUEST_ALL(Client c, pb.guild.C_REFUSE_REQUEST_ALL m)
        {
            pb.guild.S_REFUSE_REQUEST_ALL reply = new pb.guild.S_REFUSE_REQUEST_ALL();
            Guild g = c.World.GuildOf(c.Player);
            if (g == null) reply.error_code = pb.guild.S_REFUSE_REQUEST_ALL.ERROR_CODE.SELF_NOT_IN_GUILD;
            else if (!GuildManager(g, c.Player)) reply.error_code = pb.guild.S_REFUSE_REQUEST_ALL.ERROR_CODE.NO_AUTHORITY;
            else
            {
                foreach (pb.common.GuildRequestInfo r in g.Requests)
                {
                    Player p = c.World.FindPlayer(r.user_id);
                    if (p != null && p.ApplyingGuildId == g.Info.guild_id) p.ApplyingGuildId = 0;
                }
                g.Requests.Clear();
                c.World.SyncGuild(g);
                c.World.SendGuild(g, 0, pb.OPCODE.GUILD_S_REMOVE_REQUEST_ALL, new pb.guild.S_REMOVE_REQUEST_ALL());
            }
            c.Send(pb.OPCODE.GUILD_S_REFUSE_REQUEST_ALL, reply);
        }

        static void GUILD_C_AGREE_REQUEST(Client c, pb.guild.C_AGREE_REQUEST m)
        {
            pb.guild.S_AGREE_REQUEST reply = new pb.guild.S_AGREE_REQUEST();
            Guild g = c.World.GuildOf(c.Player);
            if (g == null) reply.error_code = pb.guild.S_AGREE_REQUEST.ERROR_CODE.SELF_NOT_IN_GUILD;
            else if (!GuildManager(g, c.Player)) reply.error_code = pb.guild.S_AGREE_REQUEST.ERROR_CODE.NO_AUTHORITY;
            else if (g.Members.Count >= World.ShopConfig().guild_member_count_max) reply.error_code = pb.guild.S_AGREE_REQUEST.ERROR_CODE.MEMBER_FULL;
            else
            {
                pb.common.GuildRequestInfo r = g.Requests.Find(x => x.user_id == m.user_id);
                Player p = c.World.FindPlayer(m.user_id);
                GuildRemoveRequest(c.World, g, m.user_id);
                // A request of a player who joined another guild meanwhile is only dropped.
                if (r != null && (p == null || c.World.GuildOf(p) == null))
                {
                    pb.common.GuildMemberInfo member = p != null ? GuildMemberOf(p, commdef.GUILD_POSITION.GP_NONE) : new pb.common.GuildMemberInfo
                    {
                        user_id = r.user_id, user_name = r.user_name, user_level = r.user_level, arena_score = r.arena_score,
                        arena_level = r.arena_level, recent_login_utc = r.recent_login_utc,
                    };
                    pb.guild.S_ADD_MEMBER add = new pb.guild.S_ADD_MEMBER();
                    add.guild_member.Add(member);
                    c.World.SendGuild(g, 0, pb.OPCODE.GUILD_S_ADD_MEMBER, add);
                    g.Members.Add(member);
                    if (p != null)
                    {
                        pb.common.AidCard aid = GuildAidCard(p);
                        if (aid != null)
                        {
                            foreach (pb.common.GuildMemberInfo other in g.Members)
                            {
                                Player o = c.World.FindPlayer(other.user_id);
                                if (o != null && o != p) o.Data.guild_aid_card.Add(aid);
                            }
                            pb.guild.S_AID_ADD aidAdd = new pb.guild.S_AID_ADD();
                            aidAdd.aid_card.Add(aid);
                            c.World.SendGuild(g, p.Data.user_id, pb.OPCODE.GUILD_S_AID_ADD, aidAdd);
                        }
                        GuildEnter(c.World, g, p);
                    }
                    c.World.SyncGuild(g);
                }
            }
            c.Send(pb.OPCODE.GUILD_S_AGREE_REQUEST, reply);
        }

        static void GUILD_C_DELETE_MEMBER(Client c, pb.guild.C_DELETE_MEMBER m)
        {
            pb.guild.S_DELETE_MEMBER reply = new pb.guild.S_DELETE_MEMBER();
            Guild g = c.World.GuildOf(c.Player);
            pb.common.GuildMemberInfo self = g == null ? null : g.Member(c.Player.Data.user_id);
            pb.common.GuildMemberInfo target = g == null ? null : g.Member(m.user_id);
            if (g == null) reply.error_code = pb.guild.S_DELETE_MEMBER.ERROR_CODE.SELF_NOT_IN_GUILD;
            else if (m.user_id == c.Player.Data.user_id) reply.error_code = pb.guild.S_DELETE_MEMBER.ERROR_CODE.DELETE_SELF;
            else if (target == null) reply.error_code = pb.guild.S_DELETE_MEMBER.ERROR_CODE.MEMBER_NOT_EXISTS;
            else if (self.position != commdef.GUILD_POSITION.GP_LEADER && (self.position != commdef.GUILD_POSITION.GP_VICE_LEADER || target.position != commdef.GUILD_POSITION.GP_NONE))
                reply.error_code = pb.guild.S_DELETE_MEMBER.ERROR_CODE.NO_AUTHORITY;
            else GuildRemove(c.World, g, m.user_id);
            c.Send(pb.OPCODE.GUILD_S_DELETE_MEMBER, reply);
        }

        static void GUILD_C_APPOINT_LEADER(Client c, pb.guild.C_APPOINT_LEADER m)
        {
            pb.guild.S_APPOINT_LEADER reply = new pb.guild.S_APPOINT_LEADER();
            Guild g = c.World.GuildOf(c.Player);
            pb.common.GuildMemberInfo self = g == null ? null : g.Member(c.Player.Data.user_id);
            pb.common.GuildMemberInfo target = g == null ? null : g.Member(m.user_id);
            if (g == null) reply.error_code = pb.guild.S_APPOINT_LEADER.ERROR_CODE.SELF_NOT_IN_GUILD;
            else if (self.position != commdef.GUILD_POSITION.GP_LEADER) reply.error_code = pb.guild.S_APPOINT_LEADER.ERROR_CODE.NO_AUTHORITY;
            else if (m.user_id == c.Player.Data.user_id) reply.error_code = pb.guild.S_APPOINT_LEADER.ERROR_CODE.APPOINT_SELF;
            else if (target == null) reply.error_code = pb.guild.S_APPOINT_LEADER.ERROR_CODE.MEMBER_NOT_EXISTS;
            else
            {
                self.position = commdef.GUILD_POSITION.GP_NONE;
                target.position = commdef.GUILD_POSITION.GP_LEADER;
                c.World.SyncGuild(g);
                pb.guild.S_MEMBER_UPDATE update = new pb.guild.S_MEMBER_UPDATE();
                update.guild_member.Add(self);
                update.guild_member.Add(target);
                c.World.SendGuild(g, 0, pb.OPCODE.GUILD_S_MEMBER_UPDATE, update);
                reply.leader_name = target.user_name;
            }
            c.Send(pb.OPCODE.GUILD_S_APPOINT_LEADER, reply);
        }

        /// <summary>The list is the whole new set of vice leaders (empty dismisses them all).</summary>
        static void GUILD_C_APPOINT_VICE_LEADER(Client c, pb.guild.C_APPOINT_VICE_LEADER m)
        {
            pb.guild.S_APPOINT_VICE_LEADER reply = new pb.guild.S_APPOINT_VICE_LEADER();
            Guild g = c.World.GuildOf(c.Player);
            pb.common.GuildMemberInfo self = g == null ? null : g.Member(c.Player.Data.user_id);
            if (g == null) reply.error_code = pb.guild.S_APPOINT_VICE_LEADER.ERROR_CODE.SELF_NOT_IN_GUILD;
            else if (self.position != commdef.GUILD_POSITION.GP_LEADER) reply.error_code = pb.guild.S_APPOINT_VICE_LEADER.ERROR_CODE.NO_AUTHORITY;
            else if (m.user_id.Contains(c.Player.Data.user_id)) reply.error_code = pb.guild.S_APPOINT_VICE_LEADER.ERROR_CODE.APPOINT_SELF;
            else if (m.user_id.Exists(id => g.Member(id) == null)) reply.error_code = pb.guild.S_APPOINT_VICE_LEADER.ERROR_CODE.MEMBER_NOT_EXISTS;
            else if (m.user_id.Count > World.ShopConfig().guild_vice_leader_count_max) reply.error_code = pb.guild.S_APPOINT_VICE_LEADER.ERROR_CODE.VICE_LEADER_COUNT_LIMIT;
            else
            {
                pb.guild.S_MEMBER_UPDATE update = new pb.guild.S_MEMBER_UPDATE();
                foreach (pb.common.GuildMemberInfo member in g.Members)
                {
                    if (member == self) continue;
                    commdef.GUILD_POSITION position = m.user_id.Contains(member.user_id) ? commdef.GUILD_POSITION.GP_VICE_LEADER : commdef.GUILD_POSITION.GP_NONE;
                    if (position == commdef.GUILD_POSITION.GP_VICE_LEADER) reply.vice_leader_name.Add(member.user_name);
                    if (member.position == position) continue;
                    member.position = position;
                    update.guild_member.Add(member);
                }
                c.World.SyncGuild(g);
                c.World.SendGuild(g, 0, pb.OPCODE.GUILD_S_MEMBER_UPDATE, update);
            }
            c.Send(pb.OPCODE.GUILD_S_APPOINT_VICE_LEADER, reply);
        }

        static void GUILD_C_DISBAND(Client c, pb.guild.C_DISBAND m)
        {
            pb.guild.S_DISBAND reply = new pb.guild.S_DISBAND();
            Guild g = c.World.GuildOf(c.Player);
            if (g == null) reply.error_code = pb.guild.S_DISBAND.ERROR_CODE.SELF_NOT_IN_GUILD;
            else if (g.Member(c.Player.Data.user_id).position != commdef.GUILD_POSITION.GP_LEADER) reply.error_code = pb.guild.S_DISBAND.ERROR_CODE.NO_AUTHORITY;
            else if (g.Members.Count > 1) reply.error_code = pb.guild.S_DISBAND.ERROR_CODE.OTHER_MEMBER_EXISTS;
            else
            {
                foreach (pb.common.GuildRequestInfo r in g.Requests)
                {
                    Player p = c.World.FindPlayer(r.user_id);
                    if (p != null && p.ApplyingGuildId == g.Info.guild_id) p.ApplyingGuildId = 0;
                }
                c.World.Guilds.Remove(g.Info.guild_id);
                c.World.ClearGuild(c.Player);
            }
            c.Send(pb.OPCODE.GUILD_S_DISBAND, reply);
        }

        static void GUILD_C_QUIT(Client c, pb.guild.C_QUIT m)
        {
            pb.guild.S_QUIT reply = new pb.guild.S_QUIT();
            Guild g = c.World.GuildOf(c.Player);
            if (g == null) reply.error_code = pb.guild.S_QUIT.ERROR_CODE.SELF_NOT_IN_GUILD;
            else if (g.Member(c.Player.Data.user_id).position == commdef.GUILD_POSITION.GP_LEADER) reply.error_code = pb.guild.S_QUIT.ERROR_CODE.IS_LEADER;
            else
            {
                GuildRemove(c.World, g, c.Player.Data.user_id);
                c.Player.QuitCooldownUtc = World.UtcNow() + World.ShopConfig().quit_guild_cooldown_hours * 3600L;
            }
            c.Send(pb.OPCODE.GUILD_S_QUIT, reply);
        }
    }
}
