/*
 * Picker for one fusion material: it is opened with a material template id, a required star, the
 * current selection and a callback. It lists the player's awakened bag cards of that template and
 * star as toggles in a scroll list. Picking a toggle records its card id, and OK reports that id
 * through the callback before closing. When no card qualifies, the list holds one 0 entry so a
 * single row still shows.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Linq;
using common;
using pb;
using garravex;
using static Data;

public class PanelCardFusionSelectMaterial : PanelPopupLarge
{
	public Text PanelName;
	public ScrollRect MaterialScroll;
	public UIGridLayoutGroup GridLayoutGroup;
	public UIToggleGroup ToggleGroup;
	public Button OkBtn;
	public Text OkBtnName;
	public Button CloseBtn;

	private UnityEngine.Object mCellPrefab;
	private List<int> mMaterialCardIdList;
	private ScrollOptimizer1 mScrollOptimizer;

	private Callback<int> mOnSelectedMaterialChanged;
	private int mMaterialCardTemplateId;
	private int mTargetCardStar;

	private int mSelectedMaterialCardId;

	protected override void OnPreStart ()
	{
		PanelName.text = DbcManager.GetGlobalText (mDbcPanel.name_lang_id);
		OkBtnName.text = DbcManager.GetUIText (UIText.btn_choice);
	}

	// Use this for initialization
	protected override void OnStart ()
	{
		OkBtn.onClick.AddListener (OnOkClick);
		CloseBtn.onClick.AddListener (OnCloseClick);

		mCellPrefab = ResourceManager.Load ("Prefab/City/CardFusion", "CardFusionMaterialBar");
		mScrollOptimizer = new ScrollOptimizer1 (GridLayoutGroup, OnBuildCell, OnUpdateCell);
		mScrollOptimizer.start = true;

		// Arguments are read after the scroll optimizer exists because OnOpen calls SetMaxCell on
		// it.
		this.InvokeArgs<int, int, int, Callback<int>> (OnOpen);
	}

	// Update is called once per frame
	private void Update ()
	{
		if (mScrollOptimizer != null) {
			mScrollOptimizer.Update ();
		}
	}

	private void OnOpen (int materialCardTemplateId, int targetCardStar, int selectedCardId, Callback<int> selectedMaterialChanged)
	{
		mMaterialCardTemplateId = materialCardTemplateId;
		mTargetCardStar = targetCardStar;
		mSelectedMaterialCardId = selectedCardId;
		mOnSelectedMaterialChanged = selectedMaterialChanged;

		mMaterialCardIdList = BuildMaterialCardIdList (mMaterialCardTemplateId, mTargetCardStar);
		mScrollOptimizer.SetMaxCell (mMaterialCardIdList.Count);
	}

	private GameObject OnBuildCell (int index)
	{
		return index < mMaterialCardIdList.Count ? Instantiate (mCellPrefab) as GameObject : null;
	}

	private void OnUpdateCell (int index, ScrollCell cell)
	{
		if (index < mMaterialCardIdList.Count) {
			CardFusionMaterialBar bar = cell as CardFusionMaterialBar;
			bar.Refresh (mMaterialCardIdList [index], mMaterialCardTemplateId, mTargetCardStar);
			// Listeners are removed before isOn is set, so marking the current selection while
			// refreshing does not fire OnSelectedMaterialChanged or stack handlers.
			bar.BarToggle.onValueChanged.RemoveAllListeners ();
			bar.BarToggle.group = ToggleGroup;
			bar.BarToggle.isOn = mSelectedMaterialCardId != 0 && mMaterialCardIdList [index] == mSelectedMaterialCardId;
			bar.BarToggle.onValueChanged.AddListener (OnSelectedMaterialChanged);
		}
	}

	private List<int> BuildMaterialCardIdList (int cardTemplateId, int targetCardStar)
	{
		List<int> list = new List<int> ();
		foreach (KeyValuePair<int, CardInfo> p in PlayerDataMgr.User.CardId2BagCardInfo) {
			CardInfo cardInfo = p.Value;
			if (cardInfo.TemplateId == cardTemplateId && cardInfo.Star == targetCardStar && cardInfo.Awakened) {
				list.Add (cardInfo.Id);
			}
		}
		// The 0 placeholder keeps one row visible; OnSelectedMaterialChanged ignores ids that are
		// not above 0, so it cannot become the selection.
		if (list.Count == 0) {
			list.Add (0);
		}
		return list;
	}

	private void OnSelectedMaterialChanged (bool value, object data)
	{
		if (value) {
			int cardId = (int)data;
			if (cardId > 0) {
				mSelectedMaterialCardId = cardId;
			}	
		}
	}

	private void OnOkClick ()
	{
		// With nothing chosen, OK closes without calling back.
		if (mSelectedMaterialCardId != 0) {
			mOnSelectedMaterialChanged (mSelectedMaterialCardId);
		}
		GameUI.Close (DbcPanel.id);
	}

	private void OnCloseClick ()
	{
		GameUI.Close (DbcPanel.id);
	}
}
