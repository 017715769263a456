/*
 * Renders one reward line in a gift list. Each setter first picks one of two display modes. Runes,
 * essences, resources, misc items and scrolls show RewardIcon's parent with CardSlot hidden; card
 * rewards show CardSlot with the icon container hidden. Every setter then writes Instruction as
 * one coloured string of name and amount, with names and icons looked up through DbcManager.
 * Setters are independent, so calling one fully replaces what an earlier one showed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class GiftItemBar : ScrollCell
{
    public Image RewardIcon;
    public CardSlot CardSlot;
    public Text Instruction;

    public void SetRuneCategory(int count)
    {
        // Shows the icon container and hides the card slot; the card setters do the reverse.
        RewardIcon.transform.parent.gameObject.SetActive(true);
        CardSlot.gameObject.SetActive(false);

        RewardIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "icon_rune_category");
        // Category rewards use a fixed icon and a UI text label instead of per-item data: a count
        // of 3 appends " x3".
        Instruction.text = UIUtility.EncodeColor(232, 207, 104, DbcManager.GetUIText(garravex.UIText.text_rune) + " x" + count);
    }

    public void SetEssenceCategory(int count)
    {
        RewardIcon.transform.parent.gameObject.SetActive(true);
        CardSlot.gameObject.SetActive(false);

        RewardIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "icon_essence_category");
        Instruction.text = UIUtility.EncodeColor(232, 207, 104, DbcManager.GetUIText(garravex.UIText.text_essence) + " x" + count);
    }

    public void SetResource(commdef.GAME_RESOURCE_TYPE type, int count)
    {
        RewardIcon.transform.parent.gameObject.SetActive(true);
        CardSlot.gameObject.SetActive(false);

        var dbcResource = DbcManager.GetGameResource(type);
        RewardIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", dbcResource.icon);
        // Resources are written as "+count" rather than "xcount".
        Instruction.text = UIUtility.EncodeColor(232, 207, 104, DbcManager.GetGlobalText(dbcResource.name_lang_id) + " +" + count);
    }

    public void SetMiscItem(int id, int count)
    {
        RewardIcon.transform.parent.gameObject.SetActive(true);
        CardSlot.gameObject.SetActive(false);

        var dbcMiscItem = DbcManager.GetMiscItem(id);
        RewardIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", dbcMiscItem.icon);
        // Only double-experience items get extra text. Every other misc type shows just name and
        // count.
        switch (dbcMiscItem.type)
        {
            case commdef.MISC_ITEM_TYPE.MSI_DOUBLE_EXP:
                {
                    string timeStr;
                    // Whole days are shown as days, anything else as hours. 48 hours formats the
                    // day text with 2; 36 hours formats the hour text with 36. A value of 0 also
                    // takes the day branch.
                    if (dbcMiscItem.double_exp_hour % 24 == 0)
                    {
                        timeStr = String.Format(DbcManager.GetUIText(garravex.UIText.time_some_day), dbcMiscItem.double_exp_hour / 24);
                    }
                    else
                    {
                        timeStr = String.Format(DbcManager.GetUIText(garravex.UIText.time_some_hour), dbcMiscItem.double_exp_hour);
                    }
                    // The duration goes between the item name and the count.
                    Instruction.text = UIUtility.EncodeColor(232, 207, 104, DbcManager.GetGlobalText(dbcMiscItem.name_lang_id) + " " + timeStr + " x" + count);
                }
                break;
            default:
                Instruction.text = UIUtility.EncodeColor(232, 207, 104, DbcManager.GetGlobalText(dbcMiscItem.name_lang_id) + " x" + count);
                break;
        }
    }

    public void SetScroll(commdef.SCROLL_TYPE type, int count)
    {
        RewardIcon.transform.parent.gameObject.SetActive(true);
        CardSlot.gameObject.SetActive(false);

        var dbcScroll = DbcManager.GetSummon(type);
        RewardIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", dbcScroll.icon);
        var name = DbcManager.GetGlobalText(dbcScroll.name_lang_id);
        Instruction.text = UIUtility.EncodeColor(232, 207, 104, name + " x" + count);
    }

    public void SetScrollWithStar(commdef.SCROLL_TYPE type, int count)
    {
        RewardIcon.transform.parent.gameObject.SetActive(true);
        CardSlot.gameObject.SetActive(false);

        var dbcScroll = DbcManager.GetSummon(type);
        RewardIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", dbcScroll.icon);

        // These defaults remain for summon types not listed below, giving a 0-to-1 star range.
        int minStar = 0;
        var maxStar = 1;
        switch (dbcScroll.summon_type)
        {
            case commdef.SUMMON_TYPE.WATER_FIRE_WOOD_123:
                minStar = 1;
                maxStar = 3;
                break;
            case commdef.SUMMON_TYPE.WATER_FIRE_WOOD_345:
                minStar = 3;
                maxStar = 5;
                break;
            case commdef.SUMMON_TYPE.WATER_FIRE_WOOD_45:
                minStar = 4;
                maxStar = 5;
                break;
            case commdef.SUMMON_TYPE.WATER_FIRE_WOOD_IFRIT:
                minStar = 5;
                maxStar = 5;
                break;
            case commdef.SUMMON_TYPE.FIRE_345:
            case commdef.SUMMON_TYPE.WATER_345:
            case commdef.SUMMON_TYPE.WOOD_345:
            case commdef.SUMMON_TYPE.LIGHT_DARK_345:
            case commdef.SUMMON_TYPE.SPECIAL_345:
                minStar = 3;
                maxStar = 5;
                break;
        }

        var name = DbcManager.GetGlobalText(dbcScroll.name_lang_id);
        var starString = UIUtility.EncodeColor(229, 222, 134, "★");
        // Equal bounds print a single star value, as in "(5★)". Otherwise a range is printed, as
        // in "(3★~5★)". The name is joined into the format string itself, ahead of the
        // placeholders.
        var content = (minStar == maxStar) ? string.Format(name + "({0}{1})", minStar, starString) : string.Format(name + "({0}{1}~{2}{3})", minStar, starString, maxStar, starString);
        Instruction.text = UIUtility.EncodeColor(232, 207, 104, content + " x" + count);
    }

    public void SetRainbowCard(int star, int count)
    {
        // Card mode: the icon container is hidden and the card slot shows the reward.
        RewardIcon.transform.parent.gameObject.SetActive(false);
        CardSlot.gameObject.SetActive(true);

        var dbcConfig = DbcManager.GetConfig();
        // The rainbow card's template id comes from the global config; only the star changes per
        // reward.
        CardSlot.Refresh(dbcConfig.rainbow_card_template_id, star, true, 0, true);

        var dbcCard = DbcManager.GetCard(dbcConfig.rainbow_card_template_id);
        var cardName = DbcManager.GetGlobalText(dbcCard.name_lang_id);
        var starString = UIUtility.EncodeColor(229, 108, 223, "★");
        // With star 4 the text starts "4" then a star, "MAX" and the card name, followed by "
        // xcount".
        var content = String.Format("{0}{1}MAX {2}", star, starString, cardName);
        Instruction.text = UIUtility.EncodeColor(232, 207, 104, content + " x" + count);
    }

    public void SetDemonCard(int count)
    {
        RewardIcon.transform.parent.gameObject.SetActive(false);
        CardSlot.gameObject.SetActive(true);

        var dbcConfig = DbcManager.GetConfig();
        // As with the rainbow card, the template id comes from the global config, not from the
        // caller.
        CardSlot.Refresh(dbcConfig.demon_card_template_id, 0, true, 0, false);

        var dbcDemonCard = DbcManager.GetCard(dbcConfig.demon_card_template_id);
        var cardName = DbcManager.GetGlobalText(dbcDemonCard.name_lang_id);
        Instruction.text = UIUtility.EncodeColor(232, 207, 104, cardName + " x" + count);
    }

    public void SetCard(int templateId, int count)
    {
        RewardIcon.transform.parent.gameObject.SetActive(false);
        CardSlot.gameObject.SetActive(true);

        var dbcCard = DbcManager.GetCard(templateId);
        // Ordinary cards are drawn at the born star from their own definition.
        CardSlot.Refresh(templateId, dbcCard.born_star, false, 1, false);

        var cardName = DbcManager.GetGlobalText(dbcCard.name_lang_id);
        Instruction.text = UIUtility.EncodeColor(232, 207, 104, cardName + " x" + count);
    }
}
