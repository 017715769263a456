/*
 * Shows a card template's details as not awakened with star 0, together with how many pieces of it
 * the player owns.
 */
using pb;
using UnityEngine;
using UnityEngine.UI;

public class PanelCardPieceDetail : PanelPopupLarge
{
    public BaseCardDetail CardPieceDetail;
    public Text OwnCountText;
    public Text OwnCount;
    public Button CloseBtn;

    protected override void OnPreStart()
    {
        OwnCountText.text = DbcManager.GetUIText(garravex.UIText.text_own_count);
        InvokeArgs<int>(OnOpen);
    }

    protected override void OnStart()
    {
        CloseBtn.onClick.AddListener(OnCloseClick);
    }

    private void OnOpen(int templateId)
    {
        CardPieceDetail.RefreshNormalCard(templateId, false, 0, true);
        garravex.Card card = DbcManager.GetCard(templateId);
        garravex.SummonPiece pieceInfo = DbcManager.GetSummonPiece(card.born_star);

        int ownCount;
        // A template with no entry leaves ownCount at 0. When the summon piece row for the born
        // star needs more than one piece, the text reads "own/need", for example "3/10". Otherwise
        // only the count is shown.
        Data.PlayerDataMgr.User.CardTemplateId2PieceCount.TryGetValue(templateId, out ownCount);
        OwnCount.text = pieceInfo.count_need > 1 ? string.Format("{0}/{1}", ownCount, pieceInfo.count_need) : ownCount.ToString();
    }

    private void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
