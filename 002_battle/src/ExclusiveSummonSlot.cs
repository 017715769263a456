/*
 * Draws one card cell: Refresh stores the template id, draws the card at its born_star and shows
 * the forbidden mask when the entry says so. A click opens the card detail panel for the stored
 * id.
 */
using UnityEngine;
using UnityEngine.UI;
using pb;
using dbc = garravex;

public class ExclusiveSummonSlot : ScrollCell
{
    public CardSlot CardSlot;
    public GameObject ForbiddenMask;
    public Button SlotBtn;

    private int mTemplateId;

    private void Start()
    {
        SlotBtn.onClick.AddListener(OnSlotClick);
    }

    public void Refresh(ExclusiveSummonInfo exclusiveSummonInfo)
    {
        mTemplateId = exclusiveSummonInfo.CardTemplateId;

        dbc.Card card = DbcManager.GetCard(mTemplateId);
        CardSlot.Refresh(mTemplateId, card.born_star, false);

        ForbiddenMask.SetActive(exclusiveSummonInfo.IsForbidden);
    }

    private void OnSlotClick()
    {
        // An id of 0, the value before any Refresh, opens nothing.
        if (mTemplateId != 0)
        {
            GameUI.Open(garravex.PanelId.base_card_detail, mTemplateId);
        }
    }
}
