/*
 * One row of the inbox mail list. Refresh fills it from a server mail, showing the reward icon,
 * card, count or double-experience duration that fits the item type, plus the time left before
 * expiry. Both the receive and the use button go to OnReceiveClick. That method checks bag space
 * for card and rune rewards and hands double-experience mails to a confirmation panel; every other
 * mail makes it ask the server to receive the mail. Click handling reads only the mail id and item
 * type that Refresh saves, so Refresh must run before a click.
 */
using UnityEngine;
using UnityEngine.UI;

public class InboxMailBar : ScrollCell
{
    public Text Title;

    public Image RewardIcon;

    public Image RuneIcon;

    public CardSlot RewardCard;

    public Text RewardCount;

    public Text DoubleExpDuration;

    public Text ExpiredTime;

    public Button ReceiveBtn;

    public Text ReceiveBtnName;

    public Button UseBtn;

    public Text UseBtnName;

    /// <summary>
    /// Mail id from the last Refresh; on click it is sent to the server or passed to the
    /// double-experience confirm panel.
    /// </summary>
    private int mMailId;

    /// <summary>
    /// Item type from the last Refresh; it picks which pre-send check OnReceiveClick applies.
    /// </summary>
    private commdef.MAIL_ITEM_TYPE mItemType;

    private void Start()
    {
        ReceiveBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_take);
        UseBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_use);
        ReceiveBtn.onClick.AddListener(OnReceiveClick);
        // The use button shares the receive handler; OnReceiveClick tells the cases apart by the
        // stored item type, not by which button was pressed.
        UseBtn.onClick.AddListener(OnReceiveClick);
    }

    public void Refresh(pb.mail.MailData mail)
    {
        // Stored first so that a later click acts on whichever mail this row last showed.
        mMailId = mail.mail_id;
        mItemType = mail.item_type;
        string mailGiftDesc = DbcManager.GetMailGiftDesc(mail.desc_type);
        // Two daily mail kinds put desc_day into the description format, e.g. a format holding {0}
        // with desc_day 3 gives the text for day 3. All other kinds use the description as it is.
        switch (mail.desc_type)
        {
            case commdef.MAIL_DESC.MD_SHOP_MONTH_CARD_DAILY:
            case commdef.MAIL_DESC.MD_NEWBIE_GIFT_DAILY:
                Title.text = string.Format(mailGiftDesc, mail.desc_day);
                break;
            default:
                Title.text = mailGiftDesc;
                break;
        }
        // Every optional element is hidden first so nothing from a previous mail stays visible;
        // each case below turns on only what it needs.
        RewardIcon.gameObject.SetActive(value: false);
        RuneIcon.gameObject.SetActive(value: false);
        RewardCard.gameObject.SetActive(value: false);
        RewardCount.gameObject.SetActive(value: false);
        DoubleExpDuration.gameObject.SetActive(value: false);
        ReceiveBtn.gameObject.SetActive(value: false);
        UseBtn.gameObject.SetActive(value: false);
        // The remaining time runs from PlayerDataMgr's current UTC time to the mail's expire_utc.
        ExpiredTime.text = common.Logic.GetRemainingTimeShort(Data.PlayerDataMgr.GetUtcNow(), mail.expire_utc);
        switch (mail.item_type)
        {
            // Each plain resource maps to its game resource type; RefreshGameResource then sets
            // the big icon and a '+count' label.
            case commdef.MAIL_ITEM_TYPE.MI_GOLD:
                RewardIcon.gameObject.SetActive(value: true);
                RewardCount.gameObject.SetActive(value: true);
                ReceiveBtn.gameObject.SetActive(value: true);
                RefreshGameResource(commdef.GAME_RESOURCE_TYPE.GR_GOLD, mail.item_count);
                break;
            case commdef.MAIL_ITEM_TYPE.MI_DIAMOND:
                RewardIcon.gameObject.SetActive(value: true);
                RewardCount.gameObject.SetActive(value: true);
                ReceiveBtn.gameObject.SetActive(value: true);
                RefreshGameResource(commdef.GAME_RESOURCE_TYPE.GR_DIAMOND, mail.item_count);
                break;
            case commdef.MAIL_ITEM_TYPE.MI_ENERGY:
                RewardIcon.gameObject.SetActive(value: true);
                RewardCount.gameObject.SetActive(value: true);
                ReceiveBtn.gameObject.SetActive(value: true);
                RefreshGameResource(commdef.GAME_RESOURCE_TYPE.GR_ENERGY, mail.item_count);
                break;
            case commdef.MAIL_ITEM_TYPE.MI_GUILD_POINT:
                RewardIcon.gameObject.SetActive(value: true);
                RewardCount.gameObject.SetActive(value: true);
                ReceiveBtn.gameObject.SetActive(value: true);
                RefreshGameResource(commdef.GAME_RESOURCE_TYPE.GR_GUILD_POINT, mail.item_count);
                break;
            case commdef.MAIL_ITEM_TYPE.MI_TICKET:
                RewardIcon.gameObject.SetActive(value: true);
                RewardCount.gameObject.SetActive(value: true);
                ReceiveBtn.gameObject.SetActive(value: true);
                RefreshGameResource(commdef.GAME_RESOURCE_TYPE.GR_TICKET, mail.item_count);
                break;
            case commdef.MAIL_ITEM_TYPE.MI_GLORY:
                RewardIcon.gameObject.SetActive(value: true);
                RewardCount.gameObject.SetActive(value: true);
                ReceiveBtn.gameObject.SetActive(value: true);
                RefreshGameResource(commdef.GAME_RESOURCE_TYPE.GR_GLORY, mail.item_count);
                break;
            case commdef.MAIL_ITEM_TYPE.MI_PREFIX_STONE:
                RewardIcon.gameObject.SetActive(value: true);
                RewardCount.gameObject.SetActive(value: true);
                ReceiveBtn.gameObject.SetActive(value: true);
                RefreshGameResource(commdef.GAME_RESOURCE_TYPE.GR_RUNE_PREFIX_STONE, mail.item_count);
                break;
            // Rainbow card rewards show a card slot with the shared rainbow template and no count;
            // the second argument is 2, 3 or 4 to match the item type.
            case commdef.MAIL_ITEM_TYPE.MI_RAINBOW2_CARD:
                RewardCard.gameObject.SetActive(value: true);
                ReceiveBtn.gameObject.SetActive(value: true);
                garravex.Config rainbow2Config = DbcManager.GetConfig();
                RewardCard.Refresh(rainbow2Config.rainbow_card_template_id, 2, true, 0, true);
                break;
            case commdef.MAIL_ITEM_TYPE.MI_RAINBOW3_CARD:
                RewardCard.gameObject.SetActive(value: true);
                ReceiveBtn.gameObject.SetActive(value: true);
                garravex.Config rainbow3Config = DbcManager.GetConfig();
                RewardCard.Refresh(rainbow3Config.rainbow_card_template_id, 3, true, 0, true);
                break;
            case commdef.MAIL_ITEM_TYPE.MI_RAINBOW4_CARD:
                RewardCard.gameObject.SetActive(value: true);
                ReceiveBtn.gameObject.SetActive(value: true);
                garravex.Config rainbow4Config = DbcManager.GetConfig();
                RewardCard.Refresh(rainbow4Config.rainbow_card_template_id, 4, true, 0, true);
                break;
            // The demon card passes 0 and false where rainbow cards pass their number and true,
            // and it shows the count in white as 'x' plus the number.
            case commdef.MAIL_ITEM_TYPE.MI_DEMON_CARD:
                RewardCard.gameObject.SetActive(value: true);
                RewardCount.gameObject.SetActive(value: true);
                ReceiveBtn.gameObject.SetActive(value: true);
                garravex.Config demonConfig = DbcManager.GetConfig();
                RewardCard.Refresh(demonConfig.demon_card_template_id, 0, true, 0, false);
                SetRewardCount(Color.white, "x" + mail.item_count);
                break;
            // Runes show two layered icons: the generic mail rune icon and an icon named after the
            // rune type's integer value.
            case commdef.MAIL_ITEM_TYPE.MI_RUNE:
                RewardIcon.gameObject.SetActive(value: true);
                RuneIcon.gameObject.SetActive(value: true);
                RewardCount.gameObject.SetActive(value: true);
                ReceiveBtn.gameObject.SetActive(value: true);
                RewardIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "mail_rune_reward");
                RuneIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "rune_icon_" + (int)mail.rune.type);
                SetRewardCount(new Color(0.9098039f, 0.8117647f, 0.40784314f), "x" + mail.item_count);
                break;
            case commdef.MAIL_ITEM_TYPE.MI_SCROLL:
                RewardIcon.gameObject.SetActive(value: true);
                RewardCount.gameObject.SetActive(value: true);
                ReceiveBtn.gameObject.SetActive(value: true);
                // The scroll icon comes from the summon table entry for the scroll type.
                garravex.Summon summon = DbcManager.GetSummon(mail.scroll.type);
                RewardIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", summon.icon);
                SetRewardCount(new Color(0.9098039f, 0.8117647f, 0.40784314f), "x" + mail.item_count);
                break;
            // Double-experience mails show a use button instead of receive, and a duration in
            // place of a count.
            case commdef.MAIL_ITEM_TYPE.MI_DOUBLE_EXP_HOUR:
                RewardIcon.gameObject.SetActive(value: true);
                DoubleExpDuration.gameObject.SetActive(value: true);
                UseBtn.gameObject.SetActive(value: true);
                RewardIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "icon_double_exp");
                // item_count is in hours. Whole multiples of 24 show as days, e.g. 48 gives 2
                // days, while 36 stays 36 hours.
                if (mail.item_count % 24 == 0)
                {
                    DoubleExpDuration.text = string.Format(DbcManager.GetUIText(garravex.UIText.time_some_day), mail.item_count / 24);
                }
                else
                {
                    DoubleExpDuration.text = string.Format(DbcManager.GetUIText(garravex.UIText.time_some_hour), mail.item_count);
                }
                break;
            // Unhandled item types still show a receive button and an 'x' count, and their type is
            // logged as an error.
            default:
                ReceiveBtn.gameObject.SetActive(value: true);
                RewardCount.gameObject.SetActive(value: true);
                SetRewardCount(new Color(0.9098039f, 0.8117647f, 0.40784314f), "x" + mail.item_count);
                Debugger.LogError("MailInboxBar，收件箱物品类型未处理：" + mail.item_type);
                break;
        }
    }

    private void SetRewardCount(Color color, string count)
    {
        RewardCount.color = color;
        RewardCount.text = count;
    }

    /// <summary>
    /// Looks up the resource row for its big icon and shows the amount with a leading '+', e.g. 500
    /// gold reads '+500'.
    /// </summary>
    private void RefreshGameResource(commdef.GAME_RESOURCE_TYPE type, int count)
    {
        garravex.GameResource gameResource = DbcManager.GetGameResource(type);
        RewardIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", gameResource.icon_big);
        SetRewardCount(new Color(0.9098039f, 0.8117647f, 0.40784314f), "+" + count);
    }

    /// <summary>
    /// Card and rune rewards return early with an alert or panel when bag space is short, so no
    /// request is sent. Double experience always goes through the confirm panel, which sends the
    /// receive request itself.
    /// </summary>
    private void OnReceiveClick()
    {
        switch (mItemType)
        {
            case commdef.MAIL_ITEM_TYPE.MI_RAINBOW2_CARD:
            case commdef.MAIL_ITEM_TYPE.MI_RAINBOW3_CARD:
            case commdef.MAIL_ITEM_TYPE.MI_RAINBOW4_CARD:
            case commdef.MAIL_ITEM_TYPE.MI_DEMON_CARD:
                // The bag is full when its card count has reached BagCapacity. If capacity is
                // already at the configured maximum, only an alert opens; otherwise the bag
                // expansion panel opens. E.g. 50 cards in a bag of 50 that is below the limit
                // opens the expansion panel.
                if (Data.PlayerDataMgr.User.CardId2BagCardInfo.Count >= Data.PlayerDataMgr.User.BaseAttr.BagCapacity)
                {
                    garravex.Config config2 = DbcManager.GetConfig();
                    if (Data.PlayerDataMgr.User.BaseAttr.BagCapacity >= config2.card_bag_capacity_limit)
                    {
                        GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_card_bag_reach_limit));
                    }
                    else
                    {
                        GameUI.Open(garravex.PanelId.bag_full_expand);
                    }
                    return;
                }
                break;
            case commdef.MAIL_ITEM_TYPE.MI_RUNE:
                {
                    garravex.Config config = DbcManager.GetConfig();
                    // Rune space is checked against the configured rune bag limit, not against a
                    // player capacity.
                    if (common.Logic.GetBagRuneCount() >= config.rune_bag_capacity_limit)
                    {
                        GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_rune_bag_full));
                        return;
                    }
                    break;
                }
            case commdef.MAIL_ITEM_TYPE.MI_DOUBLE_EXP_HOUR:
                GameUI.Open(garravex.PanelId.mail_use_double_exp_confirm, mMailId);
                return;
        }
        // Reached for resource and scroll mails, unhandled types, and card or rune mails that
        // still have room; TableInboxMail handles the server reply.
        Session.SendMessage(pb.OPCODE.MAIL_C_RECEIVE_MAIL, new pb.mail.C_RECEIVE_MAIL
        {
            mail_id = mMailId
        });
    }
}
