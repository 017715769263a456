// Stand-in chat server (the chat socket): auth with the game session's signature, ping, channels, and channel and
// guild text sent back to everyone in the channel / guild; blocking.
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class World
    {
        /// <summary>The general channel of each authenticated chat connection.</summary>
        public readonly Dictionary<Client, int> ChatChannels = new Dictionary<Client, int>();
        /// <summary>Recent guild lines by guild id, the history a member gets on entering the guild channel.</summary>
        public readonly Dictionary<long, List<pb.chat.MessageData>> GuildChat = new Dictionary<long, List<pb.chat.MessageData>>();
    }

    public partial class Player
    {
        /// <summary>Users whose lines this player no longer gets.</summary>
        public readonly HashSet<long> Blocked = new HashSet<long>();
    }

    public static partial class Handlers
    {
        const int ChatHistoryMax = 30;

        /// <summary>The authenticated chat connections still open.</summary>
        static List<Client> ChatClients(Client c)
        {
            HashSet<Client> open = new HashSet<Client>(c.Server.Clients());
            foreach (Client gone in c.World.ChatChannels.Keys.Where(x => !open.Contains(x)).ToList()) c.World.ChatChannels.Remove(gone);
            return c.World.ChatChannels.Keys.ToList();
        }

        static long GuildOf(Player p) { return p.Data == null || p.Data.guild_info == null ? 0 : p.Data.guild_info.guild_id; }

        static pb.chat.MessageData ChatLine(Player p, string content)
        {
            return new pb.chat.MessageData { type = pb.chat.MESSAGE_TYPE.TEXT, user_id = p.Data.user_id, user_name = p.Data.name, time_utc = World.UtcNow(), content = content };
        }

        /// <summary>A system line about the player's deed (a 5-star summon, a max-star card ...), sent to every channel.</summary>
        static void Announce(Client c, pb.chat.MESSAGE_TYPE type, int cardTemplateId = 0, bool awakened = false, pb.common.RuneData rune = null)
        {
            pb.chat.S_CHANNEL_MESSAGE msg = new pb.chat.S_CHANNEL_MESSAGE();
            pb.chat.MessageData line = ChatLine(c.Player, null);
            line.type = type;
            line.card_template_id = cardTemplateId;
            line.card_awakened = awakened;
            line.rune = rune;
            msg.message.Add(line);
            foreach (Client o in ChatClients(c)) o.Send(pb.OPCODE.CHAT_S_CHANNEL_MESSAGE, msg);
        }

        static void CHAT_C_AUTH_SESSION(Client c, pb.chat.C_AUTH_SESSION m)
        {
            Player p;
            if (string.IsNullOrEmpty(m.account) || !c.World.CheckSig(m.account, m.utc, m.sig) || !c.World.Accounts.TryGetValue(m.account, out p) || p.Data == null)
            {
                c.Close();
                return;
            }
            c.Player = p;
            c.World.ChatChannels[c] = 1;
            c.Send(pb.OPCODE.CHAT_S_AUTH_SESSION, new pb.chat.S_AUTH_SESSION { result = pb.chat.S_AUTH_SESSION.ErrorCode.Ok, channel_number = 1 });
            long guild = GuildOf(p);
            if (guild != 0)
            {
                pb.chat.S_ENTER_GUILD_CHANNEL enter = new pb.chat.S_ENTER_GUILD_CHANNEL();
                List<pb.chat.MessageData> history;
                if (c.World.GuildChat.TryGetValue(guild, out history)) enter.history.AddRange(history.Where(x => !p.Blocked.Contains(x.user_id)));
                c.Send(pb.OPCODE.CHAT_S_ENTER_GUILD_CHANNEL, enter);
            }
        }

        static void CHAT_C_PING(Client c, pb.chat.C_PING m)
        {
            c.Send(pb.OPCODE.CHAT_S_PONG, new pb.chat.S_PONG());
        }

        static void CHAT_C_JOIN_CHANNEL(Client c, pb.chat.C_JOIN_CHANNEL m)
        {
            if (c.Player == null || m.channel_number <= 0) return;
            c.World.ChatChannels[c] = m.channel_number;
            c.Send(pb.OPCODE.CHAT_S_JOIN_CHANNEL, new pb.chat.S_JOIN_CHANNEL { error_code = pb.chat.S_JOIN_CHANNEL.ERROR_CODE.E_SUCCESS, channel_number = m.channel_number });
        }

        static void CHAT_C_CHANNEL_CHAT(Client c, pb.chat.C_CHANNEL_CHAT m)
        {
            int channel;
            if (c.Player == null || string.IsNullOrEmpty(m.content) || !c.World.ChatChannels.TryGetValue(c, out channel)) return;
            pb.chat.S_CHANNEL_MESSAGE msg = new pb.chat.S_CHANNEL_MESSAGE();
            msg.message.Add(ChatLine(c.Player, m.content));
            foreach (Client o in ChatClients(c))
                if (c.World.ChatChannels[o] == channel && !o.Player.Blocked.Contains(c.Player.Data.user_id)) o.Send(pb.OPCODE.CHAT_S_CHANNEL_MESSAGE, msg);
        }

        static void CHAT_C_GUILD_CHAT(Client c, pb.chat.C_GUILD_CHAT m)
        {
            long guild = c.Player == null ? 0 : GuildOf(c.Player);
            if (guild == 0 || string.IsNullOrEmpty(m.content)) return;
            pb.chat.MessageData line = ChatLine(c.Player, m.content);
            List<pb.chat.MessageData> history;
            if (!c.World.GuildChat.TryGetValue(guild, out history)) c.World.GuildChat[guild] = history = new List<pb.chat.MessageData>();
            history.Add(line);
            if (history.Count > ChatHistoryMax) history.RemoveAt(0);
            pb.chat.S_GUILD_MESSAGE msg = new pb.chat.S_GUILD_MESSAGE();
            msg.message.Add(line);
            foreach (Client o in ChatClients(c))
                if (GuildOf(o.Player) == guild && !o.Player.Blocked.Contains(c.Player.Data.user_id)) o.Send(pb.OPCODE.CHAT_S_GUILD_MESSAGE, msg);
        }

        static void CHAT_C_BLOCK(Client c, pb.chat.C_BLOCK m)
        {
            if (c.Player != null) c.Player.Blocked.Add(m.user_id);
        }
    }
}
