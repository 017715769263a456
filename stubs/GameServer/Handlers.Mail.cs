// Stand-in server: gift mails (list, receive the attachment) and notices. Mails are the player's (seed.json "mail"
// beside a player's "data"), notices the data file's "notices"; a received mail leaves the inbox and its goods go to
// the player with the user/card/rune pushes before the reply.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static partial class Handlers
    {
        static List<pb.mail.MailData> MailsOf(Client c)
        {
            c.Player.Mail.RemoveAll(x => x.expire_utc != 0 && x.expire_utc <= World.UtcNow());
            return c.Player.Mail;
        }

        static void MAIL_C_GET_MAIL_LIST(Client c, pb.mail.C_GET_MAIL_LIST m)
        {
            pb.mail.S_GET_MAIL_LIST msg = new pb.mail.S_GET_MAIL_LIST();
            msg.mail.AddRange(MailsOf(c));
            c.Send(pb.OPCODE.MAIL_S_GET_MAIL_LIST, msg);
        }

        static void MAIL_C_RECEIVE_MAIL(Client c, pb.mail.C_RECEIVE_MAIL m)
        {
            pb.mail.S_RECEIVE_MAIL reply = new pb.mail.S_RECEIVE_MAIL { mail_id = m.mail_id };
            pb.mail.MailData mail = MailsOf(c).Find(x => x.mail_id == m.mail_id);
            pb.login.S_INIT_DATA d = c.Player.Data;
            garravex.Config cfg = World.ShopConfig();
            bool card = mail != null && (mail.item_type == commdef.MAIL_ITEM_TYPE.MI_RAINBOW2_CARD || mail.item_type == commdef.MAIL_ITEM_TYPE.MI_RAINBOW3_CARD
                || mail.item_type == commdef.MAIL_ITEM_TYPE.MI_RAINBOW4_CARD || mail.item_type == commdef.MAIL_ITEM_TYPE.MI_DEMON_CARD);
            if (mail == null)
            {
                // Already received or expired: the client's list is stale, so it gets the inbox again.
                MAIL_C_GET_MAIL_LIST(c, new pb.mail.C_GET_MAIL_LIST());
                return;
            }
            if (card && d.card_in_bag.Count + mail.item_count > d.bag_capacity) reply.error_code = pb.mail.S_RECEIVE_MAIL.ERROR_CODE.CARD_BAG_FULL;
            else if (mail.item_type == commdef.MAIL_ITEM_TYPE.MI_RUNE && ShopRuneBagFull(c.Player)) reply.error_code = pb.mail.S_RECEIVE_MAIL.ERROR_CODE.RUNE_BAG_FULL;
            else
            {
                int n = mail.item_count;
                switch (mail.item_type)
                {
                    case commdef.MAIL_ITEM_TYPE.MI_GOLD: d.gold += n; break;
                    case commdef.MAIL_ITEM_TYPE.MI_DIAMOND: d.diamond += n; break;
                    case commdef.MAIL_ITEM_TYPE.MI_ENERGY: d.energy += n; break;
                    case commdef.MAIL_ITEM_TYPE.MI_TICKET: d.ticket += n; break;
                    case commdef.MAIL_ITEM_TYPE.MI_GLORY: d.glory += n; break;
                    case commdef.MAIL_ITEM_TYPE.MI_GUILD_POINT: d.guild_point += n; break;
                    case commdef.MAIL_ITEM_TYPE.MI_PREFIX_STONE: d.prefix_stone += n; break;
                    case commdef.MAIL_ITEM_TYPE.MI_DOUBLE_EXP_HOUR: ShopAddDoubleExp(c, n); break;
                    case commdef.MAIL_ITEM_TYPE.MI_RAINBOW2_CARD: ShopGiveCard(c, cfg.rainbow_card_template_id, 2, n); break;
                    case commdef.MAIL_ITEM_TYPE.MI_RAINBOW3_CARD: ShopGiveCard(c, cfg.rainbow_card_template_id, 3, n); break;
                    case commdef.MAIL_ITEM_TYPE.MI_RAINBOW4_CARD: ShopGiveCard(c, cfg.rainbow_card_template_id, 4, n); break;
                    case commdef.MAIL_ITEM_TYPE.MI_DEMON_CARD: ShopGiveCard(c, cfg.demon_card_template_id, ShopBornStar(cfg.demon_card_template_id), n); break;
                    case commdef.MAIL_ITEM_TYPE.MI_SCROLL:
                        if (mail.scroll != null) ShopGiveScroll(c, mail.scroll.type, mail.scroll.number * System.Math.Max(1, n));
                        break;
                    case commdef.MAIL_ITEM_TYPE.MI_RUNE:
                        if (mail.rune != null) reply.rune.Add(ShopGiveRune(c, mail.rune).data);
                        break;
                }
                c.Player.Mail.Remove(mail);
                PushUser(c);
            }
            c.Send(pb.OPCODE.MAIL_S_RECEIVE_MAIL, reply);
        }

        static void MAIL_C_GET_NOTICE_LIST(Client c, pb.mail.C_GET_NOTICE_LIST m)
        {
            pb.mail.S_GET_NOTICE_LIST msg = new pb.mail.S_GET_NOTICE_LIST();
            JArray notices = c.World.SeedSection("notices") as JArray;
            if (notices != null) msg.notice.AddRange(notices.ToObject<List<pb.mail.MailNotice>>());
            c.Send(pb.OPCODE.MAIL_S_GET_NOTICE_LIST, msg);
        }
    }
}
