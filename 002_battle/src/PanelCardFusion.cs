/*
 * Main fusion panel: it lists every fusion target from the CardFusion table in a scroll grid and
 * lets the player pick one. It then shows that target's detail, gold cost and material slots, and
 * enables the fusion button only when every material slot holds a card found in the bag. Pressing
 * fusion opens a confirmation panel, preceded by a rune warning if needed, which receives this
 * panel and later starts procedures through SwitchProcedure. Update drives both the scroll
 * optimizer and the current procedure. The target slot's template id is the shared selection read
 * by cells, material slots and button handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Linq;
using garravex;
using common;
using pb;
using static Data;

public class PanelCardFusion : PanelPopupLarge
{
	public GameObject MainContainer;

	public Text PanelName;
	public Text CardText;
	public Text CardCount;
	public Text CardMaxCount;
	public Text Gold;

	public ScrollRect FusionScroll;
	public UIGridLayoutGroup GridLayoutGroup;
	public UIToggleGroup ToggleGroup;

	public CardFusionTargetSlot FusionTargetSlot;
	public CardFusionMaterialSlot[] MaterialSlots;
	public RectTransform FusionCardDetailParent;

	public Button HelpBtn;
	public Text HelpBtnName;

	public Button FusionBtn;
	public Text FusionBtnName;
	public Button FusionLockedBtn;
	public Text FusionLockedBtnName;

	public Text FusionCost;

	public Button CloseBtn;

	[Space]
	public Animator FusionAnimator;
	public CardSlot FusionMaterial3;
	public Image FusionAvatarBackground;
	public Image FusionAvatar;
	public CardSlot[] FusionMaterial012;
	public Button SkipBtn;

	private BaseCardDetail mFusionCardDetail;

	private UnityEngine.Object mCellPrefab;
	/// <summary>
	/// Target template ids in table order, padded with zeros up to a full last grid row.
	/// </summary>
	private List<int> mCardTemplateIdList = new List<int> ();
	private ScrollOptimizer1 mScrollOptimizer;

	/// <summary>
	/// At most one procedure is active; SwitchProcedure ends the old one before starting the next.
	/// </summary>
	private CardFusionProcedure mCurrentProcedure;

	private void Update ()
	{
		if (mScrollOptimizer != null) {
			mScrollOptimizer.Update ();
		}

		if (mCurrentProcedure != null) {
			mCurrentProcedure.Update ();
		}
	}

	protected override void OnPreStart ()
	{
		PanelName.text = DbcManager.GetGlobalText (mDbcPanel.name_lang_id);
		HelpBtnName.text = DbcManager.GetUIText (UIText.btn_fusion_info);
		FusionLockedBtnName.text = FusionBtnName.text = DbcManager.GetUIText (UIText.btn_fusion);

		CardCount.text = PlayerDataMgr.User.CardId2BagCardInfo.Count.ToString ();
		CardMaxCount.text = PlayerDataMgr.User.BaseAttr.BagCapacity.ToString ();

		// Clearing the target first makes RefreshCardFusion show the empty state: locked button,
		// cost 0 and zeroed material slots.
		FusionTargetSlot.Refresh (0);
		RefreshCardFusion ();

		// Null is fine here because the handler ignores the message and only rereads gold.
		OnUserUpdate (null);
	}

	protected override void OnStart ()
	{
		RegisterProtocolEvent <user.S_UPDATE> (OPCODE.USER_S_UPDATE, OnUserUpdate);

		HelpBtn.onClick.AddListener (OnHelpClick);
		FusionBtn.onClick.AddListener (OnFusionClick);
		FusionLockedBtn.onClick.AddListener (OnFusionLockedClick);
		CloseBtn.onClick.AddListener (OnCloseClick);

		FusionTargetSlot.ClickCallback = OnFusionTargetSlotClick;

		// The list must exist before SetMaxCell, which sizes the grid from its count.
		BuildCardTemplateIdList ();

		mCellPrefab = ResourceManager.Load ("Prefab/City/CardFusion", "CardFusionSlot");
		mScrollOptimizer = new ScrollOptimizer1 (GridLayoutGroup, OnBuildCell, OnUpdateCell);
		mScrollOptimizer.SetMaxCell (mCardTemplateIdList.Count);
		mScrollOptimizer.start = true;
	}

	protected override void OnDestroyed ()
	{
		SwitchProcedure (null);
	}

	private void OnUserUpdate (user.S_UPDATE msg)
	{
		Gold.text = PlayerDataMgr.User.BaseAttr.Gold.ToString ("N0");
	}

	private GameObject OnBuildCell (int index)
	{
		// Indexes past the list get no cell object.
		return index < mCardTemplateIdList.Count ? Instantiate (mCellPrefab) as GameObject : null;
	}

	private void OnUpdateCell (int index, ScrollCell cell)
	{
		if (index < mCardTemplateIdList.Count) {
			CardFusionSlot slot = cell as CardFusionSlot;
			slot.Refresh (mCardTemplateIdList [index]);
			slot.SlotToggle.name = "SlotToggle_" + index;
			// Removing listeners before setting isOn stops this assignment from firing
			// OnFusionCardSlotChanged, and it keeps repeated UpdateCell calls from stacking
			// duplicate handlers.
			slot.SlotToggle.onValueChanged.RemoveAllListeners ();
			slot.SlotToggle.group = ToggleGroup;
			// The check requires a target, so padding cells with id 0 never match an empty
			// selection.
			slot.SlotToggle.isOn = FusionTargetSlot.CardTemplateId != 0 && mCardTemplateIdList [index] == FusionTargetSlot.CardTemplateId;
			slot.SlotToggle.onValueChanged.AddListener (OnFusionCardSlotChanged);
		}
	}

	/// <summary>
	/// Called by the end procedure after a fusion to reread bag count, capacity and gold, redraw
	/// cells and rebuild the selection view.
	/// </summary>
	public void Refresh ()
	{
		CardCount.text = PlayerDataMgr.User.CardId2BagCardInfo.Count.ToString ();
		CardMaxCount.text = PlayerDataMgr.User.BaseAttr.BagCapacity.ToString ();

		OnUserUpdate (null);
		mScrollOptimizer.UpdateCell ();
		RefreshCardFusion ();
	}

	private void BuildCardTemplateIdList ()
	{
		mCardTemplateIdList.Clear ();
		for (int i = 0; i < DbcManager.CardFusion.Count; i++) {
			mCardTemplateIdList.Add (DbcManager.CardFusion [i].target_card_template_id);
		}
		// For example, 10 targets in 4 columns give d = 4 - 2 = 2, making 12 entries. When the
		// count is already a multiple, d equals constraintCount, so 8 targets get a full extra row
		// of 4 zeros.
		int d = GridLayoutGroup.constraintCount - mCardTemplateIdList.Count % GridLayoutGroup.constraintCount;
		for (int i = 0; i < d; i++) {
			mCardTemplateIdList.Add (0);
		}
	}

	/// <summary>
	/// Built on first selection and reused afterwards; after reparenting, scale is reset and
	/// offsets are zeroed so it fills FusionCardDetailParent.
	/// </summary>
	private BaseCardDetail BuildFusionCardDetail ()
	{
		UnityEngine.Object obj = ResourceManager.Load ("Prefab/City/CardFusion", "CardFusionDetail");
		GameObject ins = Instantiate (obj) as GameObject;
		RectTransform trans = ins.transform as RectTransform;
		trans.SetParent (FusionCardDetailParent);
		trans.localScale = Vector3.one;
		trans.offsetMin = trans.offsetMax = Vector2.zero;
		return ins.GetComponent<BaseCardDetail> ();
	}

	private void RefreshCardFusion ()
	{
		int cardTemplateId = FusionTargetSlot.CardTemplateId;
		if (FusionTargetSlot.CardTemplateId == 0) {
			FusionCardDetailParent.gameObject.SetActive (false);
			FusionBtn.gameObject.SetActive (false);
			FusionLockedBtn.gameObject.SetActive (true);
			FusionCost.text = "0";
			for (int i = 0; i < MaterialSlots.Length; i++) {
				MaterialSlots [i].Refresh (0, 0);
			}
		} else {
			FusionCardDetailParent.gameObject.SetActive (true);
			if (null == mFusionCardDetail) {
				mFusionCardDetail = BuildFusionCardDetail ();
			}
			mFusionCardDetail.RefreshNormalCard (cardTemplateId, false, 0, true);

			Card cardInfo = DbcManager.GetCard (cardTemplateId);
			Config cfg = DbcManager.GetConfig ();
			// Only born_star 4 uses the star-4 cost; every other value takes the star-5 cost.
			int fusionCost = (cardInfo.born_star == 4 ? cfg.fusion_cost_born_star_4 : cfg.fusion_cost_born_star_5);
			FusionCost.text = fusionCost.ToString ();

			CardFusion cardFusion = DbcManager.GetCardFusion (cardTemplateId);
			int j = 0;
			// Zero entries in the table are skipped; j packs the materials into the slots in order
			// and caps how many are filled, and any slots left over are cleared.
			for (int i = 0; i < cardFusion.material_card_template_id.Length; i++) {
				if (cardFusion.material_card_template_id [i] != 0 && j < MaterialSlots.Length) {
					MaterialSlots [j].Refresh (cardFusion.material_card_template_id [i], cardInfo.born_star);
					j++;
				}
			}
			for (; j < MaterialSlots.Length; j++) {
				MaterialSlots [j].Refresh (0, 0);
			}
			// Runs after the slots are refreshed because it reads each slot's
			// SelectedMaterialCardId.
			if (MaterialNotEnough ()) {
				FusionBtn.gameObject.SetActive (false);
				FusionLockedBtn.gameObject.SetActive (true);
			} else {
				FusionBtn.gameObject.SetActive (true);
				FusionLockedBtn.gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Returns true as soon as one slot's selected card id is missing from the bag; cards in
	/// storage do not count.
	/// </summary>
	private bool MaterialNotEnough ()
	{
		CardInfo cardInfo;
		for (int i = 0; i < MaterialSlots.Length; i++) {
			if (!PlayerDataMgr.User.CardId2BagCardInfo.TryGetValue (MaterialSlots [i].SelectedMaterialCardId, out cardInfo)) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns true if any selected bag card has at least one rune entry, which sends fusion
	/// through the rune warning panel.
	/// </summary>
	private bool MaterialEngravedRune ()
	{
		CardInfo cardInfo;
		for (int i = 0; i < MaterialSlots.Length; i++) {
			if (PlayerDataMgr.User.CardId2BagCardInfo.TryGetValue (MaterialSlots [i].SelectedMaterialCardId, out cardInfo)
			    && cardInfo.RuneSlotId2RuneInfo.Count > 0) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Collects bag card ids, not template ids, of the selected materials; slots whose card is
	/// missing are skipped, so the list can be shorter than MaterialSlots.
	/// </summary>
	private List<int> GetMaterial ()
	{
		List<int> list = new List<int> ();
		CardInfo cardInfo;
		for (int i = 0; i < MaterialSlots.Length; i++) {
			if (PlayerDataMgr.User.CardId2BagCardInfo.TryGetValue (MaterialSlots [i].SelectedMaterialCardId, out cardInfo)) {
				list.Add (cardInfo.Id);
			}
		}
		return list;
	}

	/// <summary>
	/// Ends the current procedure before starting the new one. Null only ends it, which OnDestroyed
	/// uses so no procedure keeps updating on a destroyed panel.
	/// </summary>
	public void SwitchProcedure (CardFusionProcedure procedure)
	{
		if (mCurrentProcedure != null) {
			mCurrentProcedure.End ();
		}
		mCurrentProcedure = procedure;
		if (mCurrentProcedure != null) {
			mCurrentProcedure.Start ();
		}
	}

	/// <summary>
	/// data carries the toggled cell's template id; a toggle turning off clears the target.
	/// </summary>
	private void OnFusionCardSlotChanged (bool value, object data)
	{
		if (value) {
			FusionTargetSlot.Refresh ((int)data);
		} else {
			FusionTargetSlot.Refresh (0);
		}
		RefreshCardFusion ();
	}

	/// <summary>
	/// Runs after the target slot has cleared itself, so the cell redraw turns off the matching
	/// toggle and the view shows the empty state.
	/// </summary>
	private void OnFusionTargetSlotClick ()
	{
		mScrollOptimizer.UpdateCell ();
		RefreshCardFusion ();
	}

	private void OnHelpClick ()
	{
		GameUI.Open (PanelId.card_fusion_instruction); 
	}

	private void OnFusionClick ()
	{
		int cardTemplateId = FusionTargetSlot.CardTemplateId;
		if (cardTemplateId == 0) {
			FusionTargetSlot.Refresh (0);
		} else {
			if (MaterialNotEnough ()) {
			} else {
				List<int> list = GetMaterial ();

				// Runes come first: the rune panel opens and, on OK, forwards the same arguments
				// to the consume panel.
				if (MaterialEngravedRune ()) {
					GameUI.Open (PanelId.card_fusion_material_engraved_rune, this, cardTemplateId, list);
				} else {
					GameUI.Open (PanelId.card_fusion_consume, this, cardTemplateId, list);
				}
			}
		}
	}

	/// <summary>
	/// The locked button explains why fusion is unavailable, either no target or a missing
	/// material, and does nothing when neither applies.
	/// </summary>
	private void OnFusionLockedClick ()
	{
		if (FusionTargetSlot.CardTemplateId == 0) {
			GameUI.Open (PanelId.alert, DbcManager.GetUIText (UIText.alert_please_select_card));
		} else {
			if (MaterialNotEnough ()) {
				GameUI.Open (PanelId.alert, DbcManager.GetUIText (UIText.alert_no_fusion_material));
			}
		}
	}

	private void OnCloseClick ()
	{
		GameUI.Close (DbcPanel.id);	
	}
}
