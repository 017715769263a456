/*
 * Confirmation popup for evolving a card. It takes the upgrading panel, the target card id and the
 * chosen material ids. It picks a stronger warning when any material was born at four stars or
 * more. On OK it checks gold against the evolution cost for the card's current star, then hands
 * the work to an evolve-prepare procedure on that panel. Cancel only closes the popup.
 */
using System.Collections.Generic;
using garravex;

public class PanelCardEvolveConsumeConfirm : PanelConfirm
{
    private PanelCardUp mManager;
    private int mCardId;
    private List<int> mMaterialList;

    public PanelCardEvolveConsumeConfirm()
    {
    }

    protected override void OnBegin()
    {
        // The arguments must arrive in the order panel, card id, material ids, which is the order
        // PanelCardUp passes to GameUI.Open for its consume popups.
        InvokeArgs<PanelCardUp, int, List<int>>(OnOpen);
    }

    private void OnOpen(PanelCardUp manager, int cardId, List<int> materialList)
    {
        mManager = manager;
        mCardId = cardId;
        // Copies the list so that later changes to the caller's list cannot alter the ids handed
        // to the procedure on OK.
        mMaterialList = new List<int>(materialList);
        if (IsMaterialContainOriginal4Star(mMaterialList))
        {
            SetContent(DbcManager.GetUIText(UIText.popup_evolve_material_contain_original_4_star));
        }
        else
        {
            SetContent(DbcManager.GetUIText(UIText.popup_evolve_material_consume_hint));
        }
    }

    private bool IsMaterialContainOriginal4Star(List<int> materialList)
    {
        for (int i = 0; i < materialList.Count; i++)
        {
            CardInfo cardInfo = Data.PlayerDataMgr.User.CardId2BagCardInfo[materialList[i]];
            // Tests the template's born star, not the card's current star, so a card evolved up to
            // four stars does not trigger the stronger warning.
            Card dbcCard = DbcManager.GetCard(cardInfo.TemplateId);
            if (dbcCard.born_star >= 4)
            {
                return true;
            }
        }
        return false;
    }

    protected override void OnOkClick()
    {
        // The popup closes before the gold check, so a shortage shows the gold-deficiency panel in
        // its place.
        GameUI.Close(DbcPanel.id);
        CardInfo cardInfo = Data.PlayerDataMgr.User.CardId2BagCardInfo[mCardId];
        // The cost comes from the max-level row of the card's current star; for example, a 2-star
        // card pays GetCardMaxLevel(2).evolution_cost.
        CardMaxLevel dbcCardMaxLevel = DbcManager.GetCardMaxLevel(cardInfo.Star);
        if (Data.PlayerDataMgr.User.BaseAttr.Gold < dbcCardMaxLevel.evolution_cost)
        {
            GameUI.Open(PanelId.gold_deficiency);
            return;
        }

        mManager.SwitchProcedure(new CardUpProcedureEvolvePrepare(mManager, mCardId, mMaterialList));
        SeManager.Play(Data.PlayerDataMgr.Config.SeComSell);
    }

    protected override void OnCancelClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
