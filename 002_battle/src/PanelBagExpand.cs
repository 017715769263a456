/*
 * Popup that sells one card bag expansion, paid in either gold or diamonds. OnPreStart fills in
 * the title, both prices and a grey body that shows owned cards against current capacity. OnStart
 * wires up the three buttons. Each buy handler closes the popup and recomputes the price from live
 * capacity. If the balance is short it opens a deficiency panel; otherwise it sends
 * C_EXPAND_BAG_CAPACITY, with use_gold telling the server which currency to charge.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using pb;
using pb.user;

public class PanelBagExpand : PanelPopupLarge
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
		// The target capacity is the smallest multiple of 5 strictly above the current one: 23
		// gives 5-3+23 = 25, and 25 gives 5-0+25 = 30. The cost row is looked up by this target,
		// not by the current size.
		int bagCapacityAfterExpand = 5 - bagCapacity % 5 + bagCapacity;
		garravex.StoreExpand expand = DbcManager.GetBagExpand (bagCapacityAfterExpand);
		GoldExpandCost.text = expand.gold_cost.ToString ();
		DiamondExpandCost.text = expand.diamond_cost.ToString ();

		string content = "[" + string.Format(DbcManager.GetUIText(garravex.UIText.text_own_card_count), Data.PlayerDataMgr.User.CardId2BagCardInfo.Count, bagCapacity) + "]" + "\n";
		// The 5 shown to the player here matches the step of 5 used in the capacity formula above.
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
		// The popup is closed before the balance check, so it is already gone when the deficiency
		// panel opens.
		this.OnCloseClick();
		int bagCapacity = Data.PlayerDataMgr.User.BaseAttr.BagCapacity;
		int bagCapacityAfterExpand = 5 - bagCapacity % 5 + bagCapacity;
		garravex.StoreExpand expand = DbcManager.GetBagExpand (bagCapacityAfterExpand);
		// The price is recomputed from the live capacity rather than read back from the label, and
		// only the gold balance is compared.
		if( Data.PlayerDataMgr.User.BaseAttr.Gold< expand.gold_cost ){
			GameUI.Open (garravex.PanelId.gold_deficiency);
			return;
		}
		Session.SendMessage<C_EXPAND_BAG_CAPACITY> (OPCODE.USER_C_EXPAND_BAG_CAPACITY, new C_EXPAND_BAG_CAPACITY (){
			use_gold = true
		});
		// The sale sound plays as soon as the request is sent, before any server reply arrives.
		SeManager.Play (Data.PlayerDataMgr.Config.SeComSell);
	}

	private void OnDiamondExpandClick ()
	{
		this.OnCloseClick();
		int bagCapacity = Data.PlayerDataMgr.User.BaseAttr.BagCapacity;
		int bagCapacityAfterExpand = 5 - bagCapacity % 5 + bagCapacity;
		garravex.StoreExpand expand = DbcManager.GetBagExpand (bagCapacityAfterExpand);
		// This is the diamond counterpart of the gold check: a shortfall opens the diamond
		// deficiency panel and nothing is sent.
		if( Data.PlayerDataMgr.User.BaseAttr.Diamond< expand.diamond_cost ){
			GameUI.Open (garravex.PanelId.diamond_deficiency);
			return;
		}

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
