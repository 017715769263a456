/*
 * Warns that fusion will destroy runes on a material. On OK it closes and opens the consume
 * confirmation with the same fusion panel, target template and material list, so both dialogs must
 * be accepted before fusion starts.
 */
using UnityEngine;
using System.Collections.Generic;
using common;
using pb;
using garravex;
using static Data;

public class PanelCardFusionMaterialRuneBreakConfirm : PanelConfirm
{
	private PanelCardFusion mManager;
	private int mTargetCardTemplateId;
	private List<int> mMaterialList;

	protected override void OnBegin ()
	{
		SetContent (DbcManager.GetUIText (UIText.popup_card_fusion_material_rune_destroy_confirm));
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
		GameUI.Close (DbcPanel.id);
		GameUI.Open (PanelId.card_fusion_consume, mManager, mTargetCardTemplateId, mMaterialList);
	}

	protected override void OnCancelClick ()
	{
		GameUI.Close (DbcPanel.id);
	}
}
