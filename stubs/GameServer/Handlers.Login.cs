// Stand-in server, log-in: the game socket's develop and signed auth, user creation, log-in (S_INIT_DATA, S_ENTER_WORLD
// and the pushes the city reads), ping and reconnect.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class World
    {
        /// <summary>The develop signature's key: game_config's develop_cfg default (zone 1).</summary>
        public const string SecretKey = "YOUR_SECRET_KEY";
        public const int ZoneId = 1;
        /// <summary>Signatures issued by the backend's auth_account: account -> (utc, sig).</summary>
        public readonly Dictionary<string, KeyValuePair<long, string>> IssuedSigs = new Dictionary<string, KeyValuePair<long, string>>();

        List<pb.activity.GameActivityInfo> mGameActivities;
        List<pb.activity.PayActivityInfo> mPayActivities;

        /// <summary>The open game activities (the data file's activities.game).</summary>
        public List<pb.activity.GameActivityInfo> GameActivities
        {
            get { return mGameActivities ?? (mGameActivities = Section<pb.activity.GameActivityInfo>(Seed, "activities", "game")); }
        }

        /// <summary>The open pay activities (the data file's activities.pay).</summary>
        public List<pb.activity.PayActivityInfo> PayActivities
        {
            get { return mPayActivities ?? (mPayActivities = Section<pb.activity.PayActivityInfo>(Seed, "activities", "pay")); }
        }

        /// <summary>A list read from the data file at the given path; empty when absent.</summary>
        public static List<T> Section<T>(JObject root, params string[] path)
        {
            JToken t = root;
            foreach (string name in path) t = t == null ? null : t[name];
            return t == null ? new List<T>() : t.ToObject<List<T>>();
        }

        public Player FindPlayer(long userId)
        {
            Player p;
            return Players.TryGetValue(userId, out p) ? p : null;
        }

        public static string Md5(string text) { return Md5Bytes(Encoding.UTF8.GetBytes(text)); }

        public static string Md5Bytes(byte[] bytes) { return Convert.ToHexString(MD5.HashData(bytes)).ToLowerInvariant(); }

        /// <summary>Whether (utc, sig) proves the account: the develop signature, or the one auth_account issued.</summary>
        public bool CheckSig(string account, long utc, string sig)
        {
            KeyValuePair<long, string> issued;
            if (IssuedSigs.TryGetValue(account, out issued) && issued.Key == utc && issued.Value == sig) return true;
            return sig == Md5(account + "." + ZoneId + "." + utc + "." + SecretKey);
        }

        /// <summary>The account's player, made (without player data) when the account is new.</summary>
        public Player Account(string account, string password)
        {
            Player p;
            if (!Accounts.TryGetValue(account, out p))
            {
                p = new Player { Account = account, Password = password };
                Add(p);
            }
            return p;
        }
    }

    public partial class Player
    {
        /// <summary>Game requests numbered by the client (past LOGIN_S_PONG) received since log-in or the last reconnect.</summary>
        public int RecvNumber;
        List<pb.mail.MailData> mMail;

        /// <summary>The player's mails (the data file's "mail" beside "data").</summary>
        public List<pb.mail.MailData> Mail
        {
            get { return mMail ?? (mMail = World.Section<pb.mail.MailData>(Seed, "mail")); }
        }
    }

    public static partial class Handlers
    {
        /// <summary>Binds the game connection to the player; an older connection of the same player is told and closed.</summary>
        static void Bind(Client c, Player p)
        {
            if (p.Game != null && p.Game != c)
            {
                p.Game.Send(pb.OPCODE.LOGIN_S_OFFSITE_LOGIN_NOTIFY, new pb.login.S_OFFSITE_LOGIN_NOTIFY());
                p.Game.Player = null;
                p.Game.Close();
            }
            c.Player = p;
            p.Game = c;
        }

        static void LOGIN_C_DEVELOP_AUTH_SESSION(Client c, pb.login.C_DEVELOP_AUTH_SESSION m)
        {
            Player p = c.World.Account(m.account, m.password);
            if (p.Password != m.password)
            {
                c.Send(pb.OPCODE.LOGIN_S_DEVELOP_AUTH_SESSION, new pb.login.S_DEVELOP_AUTH_SESSION { result = pb.login.S_DEVELOP_AUTH_SESSION.ErrorCode.PASSWORD_ERROR });
                return;
            }
            Bind(c, p);
            c.Send(pb.OPCODE.LOGIN_S_DEVELOP_AUTH_SESSION, new pb.login.S_DEVELOP_AUTH_SESSION { result = pb.login.S_DEVELOP_AUTH_SESSION.ErrorCode.OK, new_user = p.Data == null });
        }

        static void LOGIN_C_AUTH_SESSION(Client c, pb.login.C_AUTH_SESSION m)
        {
            // A signature that proves nothing gets no session: the connection is dropped.
            if (string.IsNullOrEmpty(m.account) || !c.World.CheckSig(m.account, m.utc, m.sig))
            {
                c.Close();
                return;
            }
            Player p = c.World.Account(m.account, null);
            Bind(c, p);
            c.Send(pb.OPCODE.LOGIN_S_AUTH_SESSION, new pb.login.S_AUTH_SESSION { result = pb.login.S_AUTH_SESSION.ErrorCode.OK, new_user = p.Data == null });
        }

        static void LOGIN_C_CREATE_USER(Client c, pb.login.C_CREATE_USER m)
        {
            Player p = c.Player;
            if (p == null) return;
            // A new account, or one a game reset left without a name, is named here.
            if (p.Data == null || string.IsNullOrEmpty(p.Data.name))
            {
                if (string.IsNullOrEmpty(m.user_name) || c.World.Players.Values.Any(o => o.Data.name == m.user_name))
                {
                    c.Send(pb.OPCODE.LOGIN_S_CREATE_USER, new pb.login.S_CREATE_USER { result = pb.login.S_CREATE_USER.ErrorCode.NAME_ALREADY_USED });
                    return;
                }
                if (p.Data == null) c.World.CreatePlayer(p.Account, p.Password, m.user_name);
                else p.Data.name = m.user_name;
            }
            c.Send(pb.OPCODE.LOGIN_S_CREATE_USER, new pb.login.S_CREATE_USER { result = pb.login.S_CREATE_USER.ErrorCode.OK });
        }

        static void LOGIN_C_USER_LOGIN(Client c, pb.login.C_USER_LOGIN m)
        {
            Player p = c.Player;
            if (p == null || p.Data == null) return;
            p.RecvNumber = 0;
            p.Data.utc = World.UtcNow();
            // The world rank list is worked out as it is asked for; the arena counts down to the next day's.
            p.Data.arena_rank_refresh_utc = World.NextDayUtc();
            SignIn(c);
            EvolveRewardDays(c);
            QuestLevel(c, false);
            Regenerate(p.Data);
            Tower(p);
            c.Send(pb.OPCODE.LOGIN_S_INIT_DATA, p.Data);
            // The exclusive summon lists its cards from the start, not from the first exclusive summon.
            StoneList(c);
            // What the city's popups show (the sign-in, the evolve rewards' day, the weekly rewards) is told at the first
            // log-in after it came only.
            if (p.Data.signin != null) p.Data.signin.is_signed = true;
            p.Data.evolve_reward.ForEach(e => e.reward_info.ForEach(i => i.is_new = false));
            p.Data.weekly_arena_reward = null;
            p.Data.guild_battle_settle = null;
            p.Data.world_boss_settle = null;
            // The caches that S_INIT_DATA does not carry, after it (it resets the player's data).
            pb.activity.S_GAME_ACTIVITY_UPDATE game = new pb.activity.S_GAME_ACTIVITY_UPDATE();
            game.data.AddRange(c.World.GameActivities);
            c.Send(pb.OPCODE.ACTIVITY_S_GAME_ACTIVITY_UPDATE, game);
            pb.activity.S_PAY_ACTIVITY_UPDATE pay = new pb.activity.S_PAY_ACTIVITY_UPDATE();
            pay.data.AddRange(c.World.PayActivities);
            c.Send(pb.OPCODE.ACTIVITY_S_PAY_ACTIVITY_UPDATE, pay);
            OnlineEnergy(c);
            if (p.Mail.Count > 0) c.Send(pb.OPCODE.MAIL_S_NEW_MAIL_NOTIFY, new pb.mail.S_NEW_MAIL_NOTIFY { mail_count = p.Mail.Count });
            c.Send(pb.OPCODE.LOGIN_S_ENTER_WORLD, new pb.login.S_ENTER_WORLD());
        }

        static void LOGIN_C_PING(Client c, pb.login.C_PING m)
        {
            c.Send(pb.OPCODE.LOGIN_S_PONG, new pb.login.S_PONG());
        }

        static void LOGIN_C_RECONNECT(Client c, pb.login.C_RECONNECT m)
        {
            Player p = c.Player;
            if (p == null || p.Data == null)
            {
                c.Send(pb.OPCODE.LOGIN_S_RECONNECT, new pb.login.S_RECONNECT { result = pb.login.S_RECONNECT.ErrorCode.CAN_NOT_RECONNECT });
                return;
            }
            // The client drops what arrived, renumbers the rest from 1 and sends it again.
            c.Send(pb.OPCODE.LOGIN_S_RECONNECT, new pb.login.S_RECONNECT { result = pb.login.S_RECONNECT.ErrorCode.OK, server_recv_number = p.RecvNumber });
            p.RecvNumber = 0;
            c.Send(pb.OPCODE.LOGIN_S_RECONNECT_COMPLETED, new pb.login.S_RECONNECT_COMPLETED());
        }

        /// <summary>The client's acknowledgement of S_RECONNECT_COMPLETED; nothing answers it.</summary>
        static void LOGIN_C_RECONNECT_COMPLETED_RESPONSE(Client c, pb.login.C_RECONNECT_COMPLETED_RESPONSE m)
        {
        }
    }
}
