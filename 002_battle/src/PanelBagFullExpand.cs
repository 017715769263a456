/*
 * Expansion popup shown when the card bag is full. It works like the ordinary bag expand popup,
 * except that the owned/capacity line uses the bag-full text and is tinted red inside the grey
 * body. Prices come from the expansion row for the next multiple-of-5 capacity. Each buy button
 * closes the popup and checks its balance locally. It then either opens the deficiency panel or
 * sends C_EXPAND_BAG_CAPACITY, with use_gold set by which button was pressed.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using pb;
using pb.user;

public class PanelBagFullExpand : PanelPopupLarge
{
	public Text PanelName;
	
	public Text Content;
	
	public Button GoldExpandBtn;
	public Text GoldExpandBtnName;
	public Text GoldExpandCost;

	public Button DiamondExpandBtn;
	public Text DiamondExpandBtnName;
	public Text DiamondExpandCost;

	public Button CloseBtn; 
	
	protected override void OnPreStart ()
	{
		PanelName.text = DbcManager.GetGlobalText (this.mDbcPanel.name_lang_id);

		int bagCapacity = Data.PlayerDataMgr.User.BaseAttr.BagCapacity;
		// The next step above capacity: 40 gives 5-0+40 = 45, and 41 gives 5-1+41 = 45, so a full
		// multiple always advances by a whole step.
		int bagCapacityAfterExpand = 5 - bagCapacity % 5 + bagCapacity;
		garravex.StoreExpand expand = DbcManager.GetBagExpand (bagCapacityAfterExpand);
		GoldExpandCost.text = expand.gold_cost.ToString ();
		DiamondExpandCost.text = expand.diamond_cost.ToString ();

		// The colours are nested: the count line gets its own red encoding, and the whole body,
		// this line included, is then wrapped in grey.
		string content = "[" + UIUtility.EncodeColor(255, 0, 0, string.Format (DbcManager.GetUIText (garravex.UIText.popup_card_bag_full), Data.PlayerDataMgr.User.CardId2BagCardInfo.Count, bagCapacity)) + "]" + "\n";
		content += string.Format (DbcManager.GetUIText (garravex.UIText.popup_expand_bag_slot), 5);
		Content.text = (UIUtility.EncodeColor(140, 156, 172, content));
		
		GoldExpandBtnName.text = DbcManager.GetUIText (garravex.UIText.btn_buy_with_gold);
		DiamondExpandBtnName.text = DbcManager.GetUIText (garravex.UIText.btn_buy_with_diamond);
	}
	
	protected override void OnStart ()
	{
		GoldExpandBtn.onClick.AddListener (OnGoldExpandClick);
		DiamondExpandBtn.onClick.AddListener (OnDiamondExpandClick);
		CloseBtn.onClick.AddListener (OnCloseClick);
	}
	
	private void OnGoldExpandClick ()
	{
		// Closing first means a shortfall leaves only the deficiency panel open.
		GameUI.Close (this.DbcPanel.id);
		int bagCapacity = Data.PlayerDataMgr.User.BaseAttr.BagCapacity;
		int bagCapacityAfterExpand = 5 - bagCapacity % 5 + bagCapacity;
		garravex.StoreExpand expand = DbcManager.GetBagExpand (bagCapacityAfterExpand);
		// Gold is compared against the price for the same target capacity that OnPreStart
		// displayed.
		if( Data.PlayerDataMgr.User.BaseAttr.Gold< expand.gold_cost ){
			GameUI.Open (garravex.PanelId.gold_deficiency);
			return;
		}
		Session.SendMessage<C_EXPAND_BAG_CAPACITY> (OPCODE.USER_C_EXPAND_BAG_CAPACITY, new C_EXPAND_BAG_CAPACITY (){
			use_gold = true
		});
		SeManager.Play (Data.PlayerDataMgr.Config.SeComSell);
	}

	private void OnDiamondExpandClick ()
	{
		GameUI.Close (this.DbcPanel.id);
		int bagCapacity = Data.PlayerDataMgr.User.BaseAttr.BagCapacity;
		int bagCapacityAfterExpand = 5 - bagCapacity % 5 + bagCapacity;
		garravex.StoreExpand expand = DbcManager.GetBagExpand (bagCapacityAfterExpand);
		// On a diamond shortfall the diamond deficiency panel opens and no request is sent.
		if( Data.PlayerDataMgr.User.BaseAttr.Diamond< expand.diamond_cost ){
			GameUI.Open (garravex.PanelId.diamond_deficiency);
			return;
		}

		// use_gold false asks the server to charge diamonds.
		Session.SendMessage<C_EXPAND_BAG_CAPACITY> (OPCODE.USER_C_EXPAND_BAG_CAPACITY, new C_EXPAND_BAG_CAPACITY (){
			use_gold = false
		});
		SeManager.Play (Data.PlayerDataMgr.Config.SeComSell);
	}

	private void OnCloseClick ()
	{
		GameUI.Close (this.DbcPanel.id);
	}
}
