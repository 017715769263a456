/*
 * Final confirmation before fusion: it receives the fusion panel, the target template and the
 * material card ids as open arguments. On OK it compares gold with the target's born-star cost and
 * either opens the gold shortage panel or starts the prepare procedure on the fusion panel and
 * plays a sound.
 */
using UnityEngine;
using System.Collections.Generic;
using common;
using pb;
using garravex;
using static Data;

public class PanelCardFusionConsumeConfirm : PanelConfirm
{
	private PanelCardFusion mManager;
	private int mTargetCardTemplateId;
	private List<int> mMaterialList;

	protected override void OnBegin ()
	{
		SetContent (DbcManager.GetUIText (UIText.popup_card_fusion_material_consum_confirm));
		this.InvokeArgs<PanelCardFusion, int, List<int>> (OnOpen);
	}

	private void OnOpen (PanelCardFusion manager, int targetCardTemplateId, List<int> materialList)
	{
		mManager = manager;
		mTargetCardTemplateId = targetCardTemplateId;
		mMaterialList = materialList;
	}

	protected override void OnOkClick ()
	{
		// Closes itself first, so the shortage panel or the procedure follows with this dialog
		// gone.
		GameUI.Close (DbcPanel.id);

		Config cfg = DbcManager.GetConfig ();
		Card cardInfo = DbcManager.GetCard (mTargetCardTemplateId);
		// Same cost rule as the fusion panel: born_star 4 has its own cost and any other value
		// uses the star-5 cost.
		int fusionCost = (cardInfo.born_star == 4 ? cfg.fusion_cost_born_star_4 : cfg.fusion_cost_born_star_5);
		if (PlayerDataMgr.User.BaseAttr.Gold < fusionCost) {
			GameUI.Open (PanelId.gold_deficiency);
		} else {
			mManager.SwitchProcedure (new CardFusionProcedurePrepare (mManager, mTargetCardTemplateId, mMaterialList));
			SeManager.Play (PlayerDataMgr.Config.SeComSell);
		}
	}

	protected override void OnCancelClick ()
	{
		GameUI.Close (DbcPanel.id);
	}
}
