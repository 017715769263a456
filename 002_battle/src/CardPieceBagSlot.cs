using UnityEngine;
using UnityEngine.UI;
using common;
using pb;
using dbc = garravex;

/// <summary>
/// Grid cell for one piece entry. It is either a card's pieces (scroll type SCROLL_TYPE_NONE) or a
/// scroll-type stack identified by its scroll type.
/// </summary>
public class CardPieceBagSlot : ScrollCell
{
    public CardPieceSlot CardPieceSlot;
    public Text Count;
    public Button SlotBtn;

    private commdef.SCROLL_TYPE mCardPieceScrollType;
    private int mCardPieceTemplateId;

    private void Start()
    {
        SlotBtn.onClick.AddListener(OnSlotClick);
    }

    /// <summary>
    /// The two arguments are mutually exclusive. When scrollType is SCROLL_TYPE_NONE, the template id is
    /// used; otherwise only the scroll type matters.
    /// </summary>
    public void Refresh(commdef.SCROLL_TYPE cardPieceScrollType, int cardPieceTemplateId)
    {
        mCardPieceScrollType = cardPieceScrollType;
        mCardPieceTemplateId = cardPieceTemplateId;

        CardPieceSlot.Refresh(cardPieceScrollType, cardPieceTemplateId);

        int curCount;
        if (cardPieceScrollType == commdef.SCROLL_TYPE.SCROLL_TYPE_NONE)
        {
            dbc.Card card = DbcManager.GetCard(cardPieceTemplateId);
            // The number of pieces needed depends on the card's born star, not on the card itself.
            dbc.SummonPiece dbcSummonPiece = DbcManager.GetSummonPiece(card.born_star);
            // A card with no entry leaves curCount at 0, so "0/N" is shown.
            Data.PlayerDataMgr.User.CardTemplateId2PieceCount.TryGetValue(cardPieceTemplateId, out curCount);
            Count.text = string.Format("{0}/{1}", curCount, dbcSummonPiece.count_need);
        }
        else
        {
            dbc.Summon dbcSummon = DbcManager.GetSummon(cardPieceScrollType);
            // A missing scroll type likewise shows 0 against need_count.
            Data.PlayerDataMgr.User.ScrollType2Count.TryGetValue(cardPieceScrollType, out curCount);
            Count.text = string.Format("{0}/{1}", curCount, dbcSummon.need_count);
        }
    }

    private void OnSlotClick()
    {
        // Opens the detail panel that matches whichever kind of entry this cell was last refreshed
        // with.
        if (mCardPieceScrollType == commdef.SCROLL_TYPE.SCROLL_TYPE_NONE)
        {
            GameUI.Open(dbc.PanelId.card_piece_detail, mCardPieceTemplateId);
        }
        else
        {
            GameUI.Open(dbc.PanelId.scroll_detail, mCardPieceScrollType);
        }
    }
}
