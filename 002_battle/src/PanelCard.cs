/*
 * Card bag screen that shows the player's cards either as a tile grid or as a list with a large
 * preview of the selected card. Each view keeps its own BagCardInfo list: sorted cards, then empty
 * slots up to capacity, then expansion slots. A ScrollOptimizer1 draws each list into recycled
 * CardBagSlot cells, and Update ticks both optimizers. The selected card is held in the panel's
 * data field and restored onto the toggles whenever a cell is redrawn. Server replies for main
 * card, lock, expansion, awakening and added cards either redraw visible cells or rebuild the
 * active view's list.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;
using pb;
using pb.user;
using pb.card;

/// <summary>
/// One cell of a bag grid. State says how the slot is drawn; in the code here only normal entries
/// carry a CardInfo, while empty and expand entries leave it null.
/// </summary>
public class BagCardInfo
{
	public enum BagState
	{
		nil,
		normal,
		empty,
		expand
	}
	public BagState State;
	public CardInfo CardInfo;
	
}

public class PanelCard : PanelSheetNormal
{
	public Text PanelName;

	public Digital CardCountDigital;
	public Digital CardMaxCountDigital;

	[Space]
	public GameObject TileContainer;
	public ScrollRect TileScroll;
	public UIGridLayoutGroup TileBagGridLayout;
	public UIToggleGroup TileBagSlotToggleGroup;
	
	[Space]
	public GameObject ListContainer;
	public Animator AvatarAnimator;
	public Image AvatarBackground;
	public Image CardAvatar;
	public Image MainCardMark;
	public Image CardSchoolIcon;
	public Text CardLevel;
	public Text CardName;
	public CardStar Star;
	public ScrollRect ListScroll;
	public UIGridLayoutGroup ListBagGridLayout;
	public UIToggleGroup ListBagSlotToggleGroup;

	[Space]
	public UIToggle ViewToggle;

	public Button CloseBtn; 
	
	/// <summary>
	/// The CardBagSlot prefab, loaded once in OnBegin and instantiated by both views' build
	/// callbacks.
	/// </summary>
	Object mCellPrefab;
	ScrollOptimizer1 mTileScrollOptimizer;
	ScrollOptimizer1 mListScrollOptimizer;
	/// <summary>
	/// Backing data for tile cells, indexed by the optimizer's cell index. It is rebuilt in place
	/// by BuildTileCardIdList, and its Count is what SetMaxCell receives.
	/// </summary>
	List<BagCardInfo> mTileBagCardInfoList = new List<BagCardInfo>();
	List<BagCardInfo> mListBagCardInfoList = new List<BagCardInfo>();
	
	/// <summary>
	/// Ticks both optimizers every frame whether or not their container is active. They stay null
	/// until OnBegin creates them.
	/// </summary>
	void Update ()
	{
		if (mTileScrollOptimizer != null) {
			mTileScrollOptimizer.Update ();	
		}
		if (mListScrollOptimizer != null) {
			mListScrollOptimizer.Update ();
		}
	}
    
	protected override void OnBegin ()
	{
		// Each handler below either redraws visible cells (main card, lock) or rebuilds the active
		// view (expand, awaken, add).
		RegisterProtocolEvent<S_SET_MAIN_CARD> (OPCODE.USER_S_SET_MAIN_CARD, OnSetMainCard);
		RegisterProtocolEvent<S_SET_LOCK> (OPCODE.CARD_S_SET_LOCK, OnLockCard);
		RegisterProtocolEvent<S_EXPAND_BAG_CAPACITY> (OPCODE.USER_S_EXPAND_BAG_CAPACITY, OnExpandBag);
		RegisterProtocolEvent<S_AWAKEN> (OPCODE.CARD_S_AWAKEN, OnAwakenCard);
		RegisterProtocolEvent<S_ADD> (OPCODE.CARD_S_ADD, OnAddCard);
		
		PanelName.text = DbcManager.GetGlobalText (this.mDbcPanel.name_lang_id);

		// The toggle being on means list view. The saved preference is applied before the listener
		// is attached, so this assignment does not reach OnViewChanged.
		ViewToggle.isOn = CardView.list == GamePrefs.GetCardView();
		ViewToggle.onValueChanged.AddListener (OnViewChanged);

		CloseBtn.onClick.AddListener (OnCloseClick);
		CardCountDigital.Refresh ("Prefab/Icon/Common", "count_digital", Data.PlayerDataMgr.User.CardId2BagCardInfo.Count);
		CardMaxCountDigital.Refresh ("Prefab/Icon/Common", "count_digital", Data.PlayerDataMgr.User.BaseAttr.BagCapacity);

		// 加载卡牌槽
		BuildTileCardIdList ();
		// Both lists are built before their optimizers exist, so SetMaxCell gets real counts. The
		// first build also selects the first sorted card when nothing is selected yet.
		BuildListCardIdList ();
		
		// 优化滚动列表
		mCellPrefab = ResourceManager.Load ("Prefab/City/Card", "CardBagSlot");

		// The two optimizers share one prefab, but each has callbacks bound to its own list and
		// toggle group.
		mTileScrollOptimizer = new ScrollOptimizer1 (TileBagGridLayout, OnBuildTileCell, OnUpdateTileCell);
		mTileScrollOptimizer.SetMaxCell (mTileBagCardInfoList.Count);
		mTileScrollOptimizer.start = true;

		mListScrollOptimizer = new ScrollOptimizer1 (ListBagGridLayout, OnBuildListCell, OnUpdateListCell);
		mListScrollOptimizer.SetMaxCell (mListBagCardInfoList.Count);
		mListScrollOptimizer.start = true;

		// With one argument, the caller chose which sheet table to open; otherwise the first of
		// this panel's sorted tables is used.
		if (this.ArgsLength == 1) {
			this.InvokeArgs<garravex.PanelTableId> (OnOpen);
		} else {
			OnOpen();
		}
	}

	private void OnOpen(){
		List<garravex.PanelTable> tables = SortDbcPanelTable (mDbcPanel.id);
		// The sorted table list needs at least one entry for index 0.
		OnOpen (tables [0].id);
	}

	private void OnOpen(garravex.PanelTableId tableId){
		SetTableOn (tableId);
		// CardViewChanged rebuilds the active view, so the list built in OnBegin is rebuilt once
		// more here.
		CardViewChanged ();
	}

	private void OnSetMainCard (S_SET_MAIN_CARD msg)
	{
		switch (msg.error_code) {
		case S_SET_MAIN_CARD.ERROR_CODE.OK:
			// Changing the main card or a lock does not change the slot count, so only the visible
			// cells are redrawn.
			this.CardUpdate();
			break;
		default:
			GameUI.Open (garravex.PanelId.alert, DbcManager.GetUIText (garravex.UIText.alert_unknow_error));
			UnityEngine.Debugger.LogError("设置主英灵失败，错误码：" + msg.error_code);
			break;
		}
	}
	
	private void OnLockCard (S_SET_LOCK msg)
	{
		switch (msg.error_code) {
		case S_SET_LOCK.ERROR_CODE.OK:
			this.CardUpdate();
			break;
		default:
			GameUI.Open (garravex.PanelId.alert, DbcManager.GetUIText (garravex.UIText.alert_unknow_error));
			UnityEngine.Debugger.LogError("锁定英灵失败，错误码：" + msg.error_code);
			break;
		}
	}
	
	private void OnExpandBag (S_EXPAND_BAG_CAPACITY msg)
	{
		switch (msg.error_code) {
		case S_EXPAND_BAG_CAPACITY.ERROR_CODE.OK:
			// New capacity changes the empty and expand slot counts, so this goes through
			// OnAddCard to rebuild the active view. The null argument is fine because OnAddCard
			// never reads its message.
			this.OnAddCard(null);
			break;
		case S_EXPAND_BAG_CAPACITY.ERROR_CODE.REACH_CAPACITY_LIMIT:
			GameUI.Open (garravex.PanelId.alert, DbcManager.GetUIText (garravex.UIText.alert_card_bag_reach_limit));
			break;
		case S_EXPAND_BAG_CAPACITY.ERROR_CODE.NOT_ENOUGH_GOLD:
			GameUI.Open (garravex.PanelId.alert, DbcManager.GetUIText (garravex.UIText.alert_gold_not_enough));
			break;
		case S_EXPAND_BAG_CAPACITY.ERROR_CODE.NOT_ENOUGH_DIAMOND:
			GameUI.Open (garravex.PanelId.alert, DbcManager.GetUIText (garravex.UIText.alert_diamond_not_enough));
			break;
		default:
			GameUI.Open (garravex.PanelId.alert, DbcManager.GetUIText (garravex.UIText.alert_unknow_error));
			UnityEngine.Debugger.LogError("扩展背包失败，错误码：" + msg.error_code);
			break;
		}
	}
	
	private void OnAwakenCard (S_AWAKEN msg)
	{
		switch (msg.error_code) {
		case S_AWAKEN.ERROR_CODE.OK:
			// Rebuilds first so the card shows its awakened state, then opens the result panel
			// with the card id from the reply.
			this.OnAddCard(null);
			GameUI.Open (garravex.PanelId.card_awaken, msg.card_id);
			break;
		case S_AWAKEN.ERROR_CODE.NOT_ENOUGH_ESSENCE:
			GameUI.Open (garravex.PanelId.alert, DbcManager.GetUIText (garravex.UIText.alert_material_not_enough));
			break;
		case S_AWAKEN.ERROR_CODE.ALREADY_AWAKENED:
			GameUI.Open (garravex.PanelId.alert, DbcManager.GetUIText (garravex.UIText.alert_cannot_awake_duplicate));
			break;
		default:
			GameUI.Open (garravex.PanelId.alert, DbcManager.GetUIText (garravex.UIText.alert_unknow_error));
			UnityEngine.Debugger.LogError("卡牌觉醒失败，错误码：" + msg.error_code);
			break;
		}
	}
	
	/// <summary>
	/// Only the active view is rebuilt here; the other view's list is rebuilt when CardViewChanged
	/// switches to it.
	/// </summary>
	private void OnAddCard (S_ADD msg)
	{
		// 更新背包数字显示
		CardCountDigital.Refresh ("Prefab/Icon/Common", "count_digital", Data.PlayerDataMgr.User.CardId2BagCardInfo.Count);

		// 更新英灵槽信息
		switch (GamePrefs.GetCardView ()) {
		// 砌块视图
		case CardView.tile:
			this.TileBagSlotUpdate ();
			break;
		// 列表视图
		case CardView.list:
			this.ListBagSlotUpdate ();
			break;
		}
	}
	
	private GameObject OnBuildTileCell (int index)
	{
		// An index past the data list produces no cell object.
		return (index < mTileBagCardInfoList.Count) ? Object.Instantiate (mCellPrefab) as GameObject : null;
	}
	
	private void OnUpdateTileCell (int index, ScrollCell cell)
	{
		if (index < mTileBagCardInfoList.Count) {
			CardBagSlot slot = cell as CardBagSlot;
			slot.Refresh (mTileBagCardInfoList [index]);
			CardInfo selectedCardInfo = this.data as CardInfo;
			// Listeners are cleared before isOn is set and re-added afterwards. This keeps the
			// assignment from reaching OnBagSlotChanged and leaves a reused cell with one
			// listener.
			slot.SlotToggle.onValueChanged.RemoveAllListeners();
			slot.SlotToggle.group = this.TileBagSlotToggleGroup;
			// Selection is matched by card id against the panel's data, so the selected card stays
			// highlighted after a rebuild reorders it. Empty and expand slots never match.
			slot.SlotToggle.isOn = mTileBagCardInfoList[index].CardInfo != null && selectedCardInfo != null && mTileBagCardInfoList[index].CardInfo.Id == selectedCardInfo.Id;
			slot.SlotToggle.onValueChanged.AddListener (OnBagSlotChanged);
		}
	}
	
	private GameObject OnBuildListCell (int index)
	{
		return (index < mListBagCardInfoList.Count) ? Object.Instantiate (mCellPrefab) as GameObject : null;
	}
	
	private void OnUpdateListCell (int index, ScrollCell cell)
	{
		if (index < mListBagCardInfoList.Count) {
			CardBagSlot slot = cell as CardBagSlot;
			slot.Refresh (mListBagCardInfoList [index]);
			CardInfo selectedCardInfo = this.data as CardInfo;
			// Same listener handling as the tile cell, but against the list view's toggle group.
			slot.SlotToggle.onValueChanged.RemoveAllListeners();
			slot.SlotToggle.group = this.ListBagSlotToggleGroup;
			slot.SlotToggle.isOn = mListBagCardInfoList[index].CardInfo != null && selectedCardInfo != null && mListBagCardInfoList[index].CardInfo.Id == selectedCardInfo.Id;
			slot.SlotToggle.onValueChanged.AddListener (OnBagSlotChanged);
		}
	}

	private void BuildTileCardIdList ()
	{
		mTileBagCardInfoList.Clear ();
		List<CardInfo> cardInfos = common.Logic.SortBagCard ();
		// An existing selection is kept. The first sorted card is chosen only when nothing is
		// selected, and the selection is cleared when the bag is empty.
		if (cardInfos.Count > 0) {
			if (this.data == null) {
				this.data = cardInfos [0];
			}
		} else {
			this.data = null;
		}
		for (int i = 0; i < cardInfos.Count; i++) {
			mTileBagCardInfoList.Add (new BagCardInfo () {
				State = BagCardInfo.BagState.normal, 
				CardInfo = cardInfos [i]
			});
		}

		int cap = Data.PlayerDataMgr.User.BaseAttr.BagCapacity;

		int diff = cap - mTileBagCardInfoList.Count;
		// With 5 columns, capacity 23 and 10 cards, diff is 13, so 13 empty slots are added and
		// expandCount = 5 - 23%5 = 2, for 25 cells and a filled last row. At capacity 25, a whole
		// extra row of 5 is added. If cards exceed capacity, the card count is used instead.
		int expandCount = TileBagGridLayout.constraintCount - (diff < 0 ? mTileBagCardInfoList.Count : cap) % TileBagGridLayout.constraintCount;
		
		// A negative diff, meaning more cards than capacity, skips this loop.
		for (int i = 0; i < diff; i++) {
			mTileBagCardInfoList.Add (new BagCardInfo () {
				State = BagCardInfo.BagState.empty
			});
		}
		for (int i = 0; i < expandCount; i++) {
			mTileBagCardInfoList.Add (new BagCardInfo () {
				State = BagCardInfo.BagState.expand
			});
		}
	}

	private void BuildListCardIdList ()
	{
		mListBagCardInfoList.Clear ();
		List<CardInfo> cardInfos = common.Logic.SortBagCard ();
		if( cardInfos.Count > 0 ){
			if( this.data == null ){
				this.data = cardInfos[0];
			}
		}else{
			this.data = null;
		}
		for (int i = 0; i < cardInfos.Count; i++) {
			mListBagCardInfoList.Add (new BagCardInfo () {
				State = BagCardInfo.BagState.normal, 
				CardInfo = cardInfos [i]
			});
		}
		int cap = Data.PlayerDataMgr.User.BaseAttr.BagCapacity;
		int diff = cap - mListBagCardInfoList.Count;
		for (int i = 0; i < diff; i++) {
			mListBagCardInfoList.Add (new BagCardInfo () {
				State = BagCardInfo.BagState.empty
			});
		}
		// The list view always ends with exactly one expand entry, whereas the tile view pads to a
		// full row.
		mListBagCardInfoList.Add (new BagCardInfo () {
			State = BagCardInfo.BagState.expand
		});
	}
	
	private void CardUpdate ()
	{
		switch (GamePrefs.GetCardView ()) {
		// 砌块视图
		case CardView.tile:
			// Redraws cells from the existing entries without rebuilding the list, so any change
			// in slot count needs the BagSlotUpdate path instead.
			mTileScrollOptimizer.UpdateCell ();
			break;
		// 列表视图
		case CardView.list:
			mListScrollOptimizer.UpdateCell ();
			break;
		}
	}
	
	private void TileBagSlotUpdate ()
	{
		CardCountDigital.Refresh ("Prefab/Icon/Common", "count_digital", Data.PlayerDataMgr.User.CardId2BagCardInfo.Count);
		CardMaxCountDigital.Refresh ("Prefab/Icon/Common", "count_digital", Data.PlayerDataMgr.User.BaseAttr.BagCapacity);
		// The list is rebuilt before SetMaxCell so the optimizer gets the new count; UpdateCell
		// then redraws.
		this.BuildTileCardIdList ();
		mTileScrollOptimizer.SetMaxCell (this.mTileBagCardInfoList.Count);
		mTileScrollOptimizer.UpdateCell ();
	}
	
	private void ListBagSlotUpdate ()
	{
		CardCountDigital.Refresh ("Prefab/Icon/Common", "count_digital", Data.PlayerDataMgr.User.CardId2BagCardInfo.Count);
		CardMaxCountDigital.Refresh ("Prefab/Icon/Common", "count_digital", Data.PlayerDataMgr.User.BaseAttr.BagCapacity);
		this.BuildListCardIdList ();
		mListScrollOptimizer.SetMaxCell (this.mListBagCardInfoList.Count);
		mListScrollOptimizer.UpdateCell ();
	}
	
	private void CardViewChanged ()
	{
		switch (GamePrefs.GetCardView ()) {
		// 砌块视图
		case CardView.tile:
			TileContainer.SetActive (true);
			ListContainer.SetActive (false);
			this.TileBagSlotUpdate ();
			break;
		// 列表视图
		case CardView.list:
			TileContainer.SetActive (false);
			ListContainer.SetActive (true);
			this.ListBagSlotUpdate ();
			// Only the list view has the preview pane, so only it refreshes the selected card's
			// details.
			this.CardViewUpdate ();
			break;
		}
	}
	
	private void CardViewUpdate ()
	{
		CardInfo cardInfo = data as CardInfo;
		// With no selection (an empty bag), the preview keeps whatever it showed before.
		if (cardInfo == null) {
			return;
		}
		garravex.Card card = DbcManager.GetCard(cardInfo.TemplateId);
		// The school enum's numeric value forms the sprite name; for example, school 2 loads
		// card_school_bg_2.
		AvatarBackground.sprite = common.Logic.LoadSprite ("Prefab/Image", "card_school_bg_" + (int)card.school);
		AvatarBackground.SetNativeSize ();
		CardAvatar.sprite = common.Logic.LoadSprite ("Prefab/Card", card.image);
		CardAvatar.SetNativeSize ();
		MainCardMark.gameObject.SetActive(cardInfo.Id == Data.PlayerDataMgr.User.BaseAttr.MainCardId);
		CardSchoolIcon.sprite = common.Logic.LoadSprite ("Prefab/Icon/Common", "card_school_icon_" + (int)card.school);
		CardLevel.text = "Lv." + cardInfo.Level;
		CardName.text = DbcManager.GetGlobalText(card.name_lang_id);
		Star.Refresh (cardInfo.Star, cardInfo.Awakened);
		// Restarts the avatar animation from time 0 on layer 0 each time, even when the same card
		// is shown again.
		AvatarAnimator.Play("bag_card_avatar_out", 0, 0f);
	}
	
	private void OnBagSlotChanged (bool value, object data)
	{
		// Ignores toggles switching off and slots whose data is null.
		if (!value || data == null) {
			return;
		}
		this.data = data;
		CardInfo ci = data as CardInfo;
		// Selecting a card clears its new marker in the user's data.
		if (Data.PlayerDataMgr.User.CardId2New.ContainsKey (ci.Id)) {
			Data.PlayerDataMgr.User.CardId2New.Remove (ci.Id);
		}
		if (GamePrefs.GetCardView () == CardView.list) {
			CardViewUpdate ();
		}
	}
	
	private void OnViewChanged (bool value, object data)
	{
		CardView view = value ? CardView.list : CardView.tile;
		// The preference is saved before CardViewChanged because that method reads the view back
		// from GamePrefs.
		GamePrefs.SaveCardView (view);
		this.CardViewChanged ();
		this.onDataChanged.Invoke();
	}
	
	private void OnCloseClick ()
	{
		GameUI.Close (this.DbcPanel.id);
	}
}
