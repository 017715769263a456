/*
 * Scroll cell that shows one card and keeps that card object in its toggle's data field.
 */
using UnityEngine;
using commdef;
using garravex;
using pb;

public class PlayerCardBagSlot : ScrollCell
{
    public CardSlot CardSlot;

    public UIToggle SlotToggle;

    public void Refresh(pb.common.Card card)
    {
        // Set before the card view is drawn, so the toggle refers to the card the cell displays.
        SlotToggle.data = card;
        CardSlot.Refresh(card.template_id, card.star, card.awakened, card.level, false);
        CardSlot.gameObject.SetActive(true);
    }
}
