/*
 * Toggle cell for choosing a rune set in a pay-activity gift. Refresh stores the gift record as
 * the toggle's data and draws the rune's icon and name. DbcPayActivityGift reads the record back.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftRuneSetSlot : ScrollCell
{
    public Image SetIcon;
    public Text SetName;
    public UIToggle SlotToggle;

    public garravex.PayActivity.Gift DbcPayActivityGift
    {
        // Null whenever the toggle's data is not a Gift, for example before Refresh has run.
        get { return SlotToggle.data as garravex.PayActivity.Gift; }
    }

    public void Refresh(garravex.PayActivity.Gift dbcPayActivityGift)
    {
        SlotToggle.data = dbcPayActivityGift;

        // The sprite name is "rune_icon_" followed by the rune type's integer value.
        SetIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "rune_icon_" + (int)dbcPayActivityGift.gift_rune_type);

        var dbcRune = DbcManager.GetRune(dbcPayActivityGift.gift_rune_type);
        SetName.text = DbcManager.GetGlobalText(dbcRune.name_lang_id);
    }
}
