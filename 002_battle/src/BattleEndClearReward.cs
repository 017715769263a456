/*
 * Fills the chapter-clear reward panel from a chapter record: a formatted title, a background
 * image, and one of three containers for a card, a rune or any other item. Set is called by its
 * owner rather than from Start. It shows a rune when the chapter defines one, and otherwise the
 * first item of the chapter's gift package. Card rewards go through SetCard. A card reward from
 * chapter 1 can also send a request to make that card the player's main card. A sound plays at the
 * end in every case.
 */
using garravex;
using System;
using System.Collections.Generic;
using static Data;
using pb;
using pb.user;
using UnityEngine;
using UnityEngine.UI;

public class BattleEndClearReward : MonoBehaviour
{
    public GameObject TitleContainer;
    public Image Background;
    public Text Title;
    public GameObject CardContainer;
    public CardStar CardStar;
    public Image CardSchoolIcon;
    public Text CardName;
    public GameObject RuneContainer;
    public RuneStar RuneStar;
    public Text RuneQuality;
    public Text RuneName;
    public Text RuneSetEffectDesc;
    public GameObject OtherContainer; 
    public Text OtherName;

    public void Set(Chapter dbcChapter)
    {
        // The UI text is a format string that receives the chapter's localized name.
        Title.text = String.Format(DbcManager.GetUIText(UIText.text_clear_chapter_title_xxx), DbcManager.GetGlobalText(dbcChapter.name_lang_id));
        Background.sprite = common.Logic.LoadSprite("Prefab/Image", dbcChapter.clear_reward_image);
        // Resizing after the sprite swap makes the image take the new sprite's pixel size.
        Background.SetNativeSize();

        // RUNE_NONE as the rune type means the reward comes from a gift package instead of a
        // rune. Only the first package item is shown. With an empty package every container keeps
        // its prefab state.
        if (dbcChapter.clear_reward_rune.type == commdef.RUNE_TYPE.RUNE_NONE)
        {
            GiftPackage pack = DbcManager.GetGiftPackage(dbcChapter.clear_reward_gift_id);
            List<GiftPackage.ItemInfo> itemList = common.Logic.GetPackageItem(pack);
            if (itemList.Count > 0)
            {
                GiftPackage.ItemInfo item = itemList[0];
                // Each handled item type turns on exactly one container. The default case only
                // logs, so the containers keep their earlier state.
                switch (item.item_type)
                {
                    case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_RESOURCE:
                        {
                            CardContainer.SetActive(false);
                            RuneContainer.SetActive(false);
                            OtherContainer.SetActive(true);
                            GameResource resource = DbcManager.GetGameResource(item.resource_type);
                            OtherName.text = DbcManager.GetGlobalText(resource.name_lang_id) + " +" + item.count;
                            break;
                        }
                    case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_MISC:
                        {
                            CardContainer.SetActive(false);
                            RuneContainer.SetActive(false);
                            OtherContainer.SetActive(true);
                            MiscItem misc = DbcManager.GetMiscItem(item.misc_item_id);
                            switch (misc.type)
                            {
                                case commdef.MISC_ITEM_TYPE.MSI_DOUBLE_EXP:
                                    {
                                        string timeStr;
                                        // Whole days are shown in day units: 48 hours becomes "2"
                                        // in the day format, while 36 hours stays "36" in the hour
                                        // format.
                                        if ((misc.double_exp_hour % 24) == 0)
                                        {
                                            timeStr = String.Format(DbcManager.GetUIText(UIText.time_some_day), misc.double_exp_hour / 24);
                                        }
                                        else
                                        {
                                            timeStr = String.Format(DbcManager.GetUIText(UIText.time_some_hour), misc.double_exp_hour);
                                        }
                                        OtherName.text = DbcManager.GetGlobalText(misc.name_lang_id) + " " + timeStr + " x" + item.count;
                                        break;
                                    }
                                default:
                                    {
                                        OtherName.text = DbcManager.GetGlobalText(misc.name_lang_id) + " x" + item.count;
                                        break;
                                    }
                            }

                            break;
                        }
                    case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_SCROLL:
                        {
                            CardContainer.SetActive(false);
                            RuneContainer.SetActive(false);
                            OtherContainer.SetActive(true);
                            Summon summon = DbcManager.GetSummon(item.scroll_type);
                            string name = DbcManager.GetGlobalText(summon.name_lang_id);
                            OtherName.text = name + " x" + item.count;
                            break;
                        }
                    // Rainbow cards all use the single template from the config and differ only in
                    // the star passed (2, 3 or 4), always shown as awakened.
                    case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_CARD_RAINBOW_2:
                        {
                            Config config = DbcManager.GetConfig();
                            SetCard(config.rainbow_card_template_id, 2, true, item.count);
                            break;
                        }
                    case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_CARD_RAINBOW_3:
                        {
                            Config config = DbcManager.GetConfig();
                            SetCard(config.rainbow_card_template_id, 3, true, item.count);
                            break;
                        }
                    case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_CARD_RAINBOW_4:
                        {
                            Config config = DbcManager.GetConfig();
                            SetCard(config.rainbow_card_template_id, 4, true, item.count);
                            break;
                        }
                    // Demon cards use their own config template with star 0, shown as awakened.
                    case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_CARD_DEMON:
					{
                            Config config = DbcManager.GetConfig();
                            SetCard(config.demon_card_template_id, 0, true, item.count);
                            break;
                    }    
                    case commdef.GIFT_ITEM_TYPE.GIFT_ITEM_CARD:
                        {
                            Card card = DbcManager.GetCard(item.card_template_id);
                            // A regular card shows its template's born star and is not awakened.
                            SetCard(item.card_template_id, card.born_star, false, item.count);

                            // Only on chapter 1, and only while the player has no main card, the
                            // bag is searched for a card of this template. A set-main-card request
                            // is sent only if one is found, since 0 means no match.
                            if (dbcChapter.id == 1 && PlayerDataMgr.User.BaseAttr.MainCardId == 0)
                            {
                                int cardId = GetCardIdByTemplateId(item.card_template_id);
                                if (cardId != 0)
                                {
                                    Session.SendMessage(OPCODE.USER_C_SET_MAIN_CARD, new C_SET_MAIN_CARD(){ card_id = cardId });
                                }

                            }

                            break;
                        }
                    default:
                        {
                            // Item types not listed above are logged as errors with the type
                            // value.
                            Debugger.LogError("礼包物品类型未处理：" + item.item_type);
                            break;
                        }
                }
            }
        }
        else
        {
            // A chapter with a rune reward shows only the rune container and ignores the gift
            // package.
            CardContainer.SetActive(false);
            RuneContainer.SetActive(true);
            OtherContainer.SetActive(false);

            RuneStar.Refresh(dbcChapter.clear_reward_rune.star);
            RuneQuality.color = common.Logic.GetRuneColor(dbcChapter.clear_reward_rune.quality);
            // RuneQuality must carry an Outline component, because its result is used directly.
            RuneQuality.GetComponent<Outline>().effectColor = common.Logic.GetRuneOutline(dbcChapter.clear_reward_rune.quality);

            Rune rune = DbcManager.GetRune(dbcChapter.clear_reward_rune.type);
            RuneQuality.text = DbcManager.GetRuneQualityName(dbcChapter.clear_reward_rune.quality);
            RuneName.text = " " + DbcManager.GetGlobalText(rune.long_name_lang_id);
            RuneSetEffectDesc.text = common.Logic.GetRuneDescWithColon(dbcChapter.clear_reward_rune.type);
        }

        SeManager.Play(BattleDataMgr.Config.SeChapterClearReward);  // 关卡通关奖励音效
    }

    /// <summary>
    /// Switches to the card container and shows the star and awakened state, the school icon and
    /// the localized name of the card template.
    /// </summary>
    void SetCard(int templateId, int star, bool awakened, int count)
    {
        CardContainer.SetActive(true);
        RuneContainer.SetActive(false);
        OtherContainer.SetActive(false);

        Card card = DbcManager.GetCard(templateId);
        CardStar.Refresh(star, awakened);
        // The icon name uses the school's numeric value; a school value of 3 gives
        // "card_school_icon_3".
        CardSchoolIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "card_school_icon_" + (int)card.school);
        string name = DbcManager.GetGlobalText(card.name_lang_id);
        CardName.text = name;
    }

    /// <summary>
    /// Returns the key of the first bag card whose template matches, or 0 when none does. With
    /// several matches, the key returned follows the dictionary's enumeration order.
    /// </summary>
    private int GetCardIdByTemplateId(int templateId)
    {
        foreach (KeyValuePair<int, CardInfo> kv in PlayerDataMgr.User.CardId2BagCardInfo)
        {
            if (kv.Value.TemplateId == templateId)
            {
                return kv.Key;
            }
        }
        return 0;
    }
}
