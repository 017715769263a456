/*
 * Fusion guide panel with up to five sheet tabs, one for each top-level fusion target, meaning a
 * target that no other fusion uses as a material. It can be opened with a material template id; it
 * then finds the targets that need that material anywhere in their recipe tree, selects the first
 * match's tab and scrolls the tab list to it. Otherwise the first tab is selected. The FusionInfo
 * built here is stored in data.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Linq;
using common;
using garravex;
using static Data;

public class PanelCardFusionInstruction : PanelSheetPopupLarge
{
	/// <summary>
	/// Holds the material being looked up (0 for none), the targets that use it, and which target
	/// each tab shows.
	/// </summary>
	public class FusionInfo
	{
		public int SelectedMaterialTemplateId;
		public List<int> SelectedTargetTemplateIds = new List<int> ();
		public Dictionary<PanelTableId, int> TableId2TargetTemplateId = new Dictionary<PanelTableId, int> ();
	}

	public Text PanelName;
	public ScrollRect FusionInfoScroll;
	public GridLayoutGroup TableToggleLayoutGroup;
	public Button CloseBtn;

	/// <summary>
	/// Fixed map from tab position to tab id; only positions 0 to 4 exist.
	/// </summary>
	private Dictionary<int, PanelTableId> mTableIndex2TableId = new Dictionary<int, PanelTableId> ();

	// ====================================================================
	// PanelSheetPopupLarge
	// ====================================================================
	protected override void OnPreStart ()
	{
		PanelName.text = DbcManager.GetGlobalText (mDbcPanel.name_lang_id);
	}

	protected override void OnBegin ()
	{
		CloseBtn.onClick.AddListener (OnCloseClick);
	
		mTableIndex2TableId.Add (0, PanelTableId.fusion_info_panel_table_1);
		mTableIndex2TableId.Add (1, PanelTableId.fusion_info_panel_table_2);
		mTableIndex2TableId.Add (2, PanelTableId.fusion_info_panel_table_3);
		mTableIndex2TableId.Add (3, PanelTableId.fusion_info_panel_table_4);
		mTableIndex2TableId.Add (4, PanelTableId.fusion_info_panel_table_5);

		// One argument is a material template id to look up; any other count opens with no
		// material.
		if (ArgsLength == 1) {
			this.InvokeArgs<int> (OnOpen);
		} else {
			OnOpen ();
		}
	}

	protected override bool VerifyTableValid ()
	{
		return true;
	}

	// ====================================================================
	// PanelCardFusionInstruction
	// ====================================================================
	private void OnOpen ()
	{
		OnOpen (0);
	}

	private void OnOpen (int materialTemplateId)
	{
		List<int> targetTemplateIdList = BuildTargetTemplateIdList ();
		List<int> selectedTargetTemplateIdList = GetSelectedTargetTemplateIdList (materialTemplateId, targetTemplateIdList);

		FusionInfo info = new FusionInfo ();
		info.SelectedTargetTemplateIds = selectedTargetTemplateIdList;
		info.SelectedMaterialTemplateId = materialTemplateId;

		List<PanelTableId> tableIdList = new List<PanelTableId> ();
		PanelTableId selectedTableId = PanelTableId.nil;
		// Targets past index 4 have no tab id and are dropped. A tab is selected only if its
		// target is first in the selected list: if a material is used by targets B and D, B's tab
		// is chosen.
		for (int i = 0; i < targetTemplateIdList.Count; i++) {
			PanelTableId tid;
			if (mTableIndex2TableId.TryGetValue (i, out tid)) {
				tableIdList.Add (tid);
				info.TableId2TargetTemplateId.Add (tid, targetTemplateIdList [i]);
				if (selectedTargetTemplateIdList.Count > 0 && selectedTargetTemplateIdList [0] == targetTemplateIdList [i]) {
					selectedTableId = tid;
				}
			}
		}
		data = info;

		SheetTableUpdate (tableIdList);

		// When nothing matches or no material was given, tab index 0 is selected without
		// scrolling.
		if (PanelTableId.nil == selectedTableId) {
			mTableIndex2TableId.TryGetValue (0, out selectedTableId);
			SetTableOn (selectedTableId);
		} else {
			SetTableOn (selectedTableId);
			SetTableToggleContentPosition (selectedTableId);
		}
	}

	private List<int> BuildTargetTemplateIdList ()
	{
		// Starts from every fusion target in table order. If A is fused from B and C, and B is
		// itself a target, then B is removed and A stays, so only the roots of fusion chains
		// remain.
		List<int> targetTemplateIdList = new List<int> ();
		for (int i = 0; i < DbcManager.CardFusion.Count; i++) {
			targetTemplateIdList.Add (DbcManager.CardFusion [i].target_card_template_id);
		}
		// remove targets that are materials of another fusion
		for (int i = 0; i < DbcManager.CardFusion.Count; i++) {
			for (int j = 0; j < DbcManager.CardFusion [i].material_card_template_id.Length; j++) {
				int id = DbcManager.CardFusion [i].material_card_template_id [j];
				if (targetTemplateIdList.Contains (id)) {
					targetTemplateIdList.Remove (id);
				}
			}
		}
		return targetTemplateIdList;
	}

	/// <summary>
	/// Keyed by target template id; Dictionary.Add throws if the table lists the same target twice.
	/// </summary>
	private Dictionary<int, CardFusion> BuildDbcCardFusionDict ()
	{
		Dictionary<int, CardFusion> dict = new Dictionary<int, CardFusion> ();
		for (int i = 0; i < DbcManager.CardFusion.Count; i++) {
			CardFusion card = DbcManager.CardFusion [i];
			dict.Add (card.target_card_template_id, card);
		}
		return dict;
	}

	/// <summary>
	/// Depth-first search down the recipe tree that expands any material which is itself a fusion
	/// target. For example, if A needs B and B needs M, checking M against A finds B is not M,
	/// recurses into B and finds M. Ids with no table entry, including 0, end their branch with
	/// false.
	/// </summary>
	private bool TargetCardContainsMaterial (int materialTemplateId, int targetTemplateId, Dictionary<int, CardFusion> targetTemplateId2DbcCardFusion)
	{
		CardFusion cardFusion;
		if (targetTemplateId2DbcCardFusion.TryGetValue (targetTemplateId, out cardFusion)) {
			for (int i = 0; i < cardFusion.material_card_template_id.Length; i++) {
				if (cardFusion.material_card_template_id [i] == materialTemplateId
				    || TargetCardContainsMaterial (materialTemplateId, cardFusion.material_card_template_id [i], targetTemplateId2DbcCardFusion)) {
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Returns an empty list for material 0; otherwise it returns every listed target whose tree
	/// contains the material, in list order.
	/// </summary>
	private List<int> GetSelectedTargetTemplateIdList (int materialTemplateId, List<int> targetTemplateIdList)
	{
		Dictionary<int, CardFusion> targetTemplateId2DbcCardFusion = BuildDbcCardFusionDict ();
		List<int> selectedMaterialTargetTemplateIdList = new List<int> ();
		if (materialTemplateId != 0) {
			// 遍历targetCardList判定 targetTemplateId 的所有 dbc CardFusion material 是否有 materialTemplateId
			for (int i = 0; i < targetTemplateIdList.Count; i++) {
				if (TargetCardContainsMaterial (materialTemplateId, targetTemplateIdList [i], targetTemplateId2DbcCardFusion)) {
					selectedMaterialTargetTemplateIdList.Add (targetTemplateIdList [i]);
				}
			}
		}
		return selectedMaterialTargetTemplateIdList;
	}

	/// <summary>
	/// Finds the tab's table index, adds one so the whole tab row is included, and scrolls so that
	/// row ends at the viewport bottom. With cell 100, spacing 10, viewport 300 and table index 4:
	/// 5 * 110 - 300 - 10 = 240. Tabs near the top, or an id not found, clamp to 0.
	/// </summary>
	private void SetTableToggleContentPosition (PanelTableId tableId)
	{
		int index = 0;
		garravex.PanelTable[] dbcTables = DbcManager.GetPanelTable (mDbcPanel.id);
		for (int i = 0; i < dbcTables.Length; i++) {
			if (dbcTables [i].id == tableId) {
				index = dbcTables [i].index + 1;
			}
		}

		float viewportHeight = FusionInfoScroll.viewport.rect.height;
		Vector2 p = FusionInfoScroll.content.anchoredPosition;
		// The result is compared with y 0 rather than the current position, so a result of 0
		// leaves the content where it is.
		p.y = 0;
		Vector2 p1 = p;
		p1.y = Mathf.Max (0, index * (TableToggleLayoutGroup.cellSize.y + TableToggleLayoutGroup.spacing.y) - viewportHeight - TableToggleLayoutGroup.spacing.y);
		if (p1 != p) {
			FusionInfoScroll.content.anchoredPosition = p1;
		}
	}

	private void OnCloseClick ()
	{
		GameUI.Close (DbcPanel.id);
	}
}
