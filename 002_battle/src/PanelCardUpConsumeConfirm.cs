/*
 * Confirmation popup for a level-up that consumes material cards. It takes the upgrading panel,
 * the target card id and the material ids, and warns more strongly when any material was born at
 * four stars or more. On OK it checks gold against the per-material cost and then starts an
 * up-prepare procedure on the panel.
 */
using System.Collections.Generic;
using garravex;

public class PanelCardUpConsumeConfirm : PanelConfirm
{
    private PanelCardUp mManager;
    private int mCardId;
    private List<int> mMaterialList;

    public PanelCardUpConsumeConfirm()
    {
    }

    protected override void OnBegin()
    {
        InvokeArgs<PanelCardUp, int, List<int>>(OnOpen);
    }

    private void OnOpen(PanelCardUp manager, int cardId, List<int> materialList)
    {
        mManager = manager;
        mCardId = cardId;
        // A private copy, so that later edits to the caller's list cannot change what is handed to
        // the procedure.
        mMaterialList = new List<int>(materialList);
        if (IsMaterialContainOriginal4Star(mMaterialList))
        {
            SetContent(DbcManager.GetUIText(UIText.popup_material_contain_original_4_star));
        }
        else
        {
            SetContent(DbcManager.GetUIText(UIText.popup_material_consume_hint));
        }
    }

    private bool IsMaterialContainOriginal4Star(List<int> materialList)
    {
        for (int i = 0; i < materialList.Count; i++)
        {
            CardInfo cardInfo = Data.PlayerDataMgr.User.CardId2BagCardInfo[materialList[i]];
            // Uses the template's born star, so a card that only reached four stars through
            // evolution gets the normal hint.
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
        // Closing first means a gold shortage shows the deficiency panel in place of this popup.
        GameUI.Close(DbcPanel.id);
        Config dbcConfig = DbcManager.GetConfig();
        // The same formula as PanelCardUp.GetCardUpCost; for example, three materials at a
        // card_up_cost of 100 need at least 300 gold.
        if (Data.PlayerDataMgr.User.BaseAttr.Gold < dbcConfig.card_up_cost * mMaterialList.Count)
        {
            GameUI.Open(PanelId.gold_deficiency);
            return;
        }

        // The panel ends any running procedure before starting this one.
        mManager.SwitchProcedure(new CardUpProcedureUpPrepare(mManager, mCardId, mMaterialList));
        SeManager.Play(Data.PlayerDataMgr.Config.SeComSell);
    }

    protected override void OnCancelClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
