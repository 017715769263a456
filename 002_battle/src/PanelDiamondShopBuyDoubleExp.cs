/*
 * Detail popup for a diamond shop double experience item. It shows the misc item's name, icon,
 * duration and description. Its Buy button hands the same DiamondShop row to the diamond confirm
 * panel, where the purchase is actually made.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using common;

public class PanelDiamondShopBuyDoubleExp : PanelPopupLarge
{
	public Text PanelName;
	public Image Icon;
	public Text Duration;
	public Text Description;

	public Button BuyBtn;
	public Text BuyBtnName;
	public Button CancelBtn;
	public Text CancelBtnName;
	public Button OkBtn;
	public Text OkBtnName;

	private garravex.DiamondShop mDbcDiamondShop;

	#region DbcPanel
    protected override void OnPreStart()
    {
        BuyBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_buy);
        CancelBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_cancel);
        OkBtnName.text = DbcManager.GetUIText(garravex.UITextTitle.btn_ok);

        this.InvokeArgs<garravex.DiamondShop>(OnOpen);
    }

	protected override void OnStart()
	{
		BuyBtn.onClick.AddListener(OnBuyClick);
		CancelBtn.onClick.AddListener(OnCancelClick);
		OkBtn.onClick.AddListener(OnOkClick);
	}
    #endregion

	private void OnOpen(garravex.DiamondShop dbcDiamondShop)
	{
		mDbcDiamondShop = dbcDiamondShop;
		garravex.MiscItem dbcMiscItem = DbcManager.GetMiscItem(mDbcDiamondShop.misc_item_id);
		PanelName.text = DbcManager.GetGlobalText(dbcMiscItem.name_lang_id);
		Icon.sprite = Logic.LoadSprite("Prefab/Icon/Common", dbcMiscItem.icon);
		Icon.SetNativeSize();
		// Whole-day durations are shown in days, all others in hours. For example, 48 hours shows
		// as 2 days and 36 hours shows as 36 hours; 0 hours also takes the day format.
		if(dbcMiscItem.double_exp_hour % 24 == 0)
			this.Duration.text = string.Format(DbcManager.GetUIText(garravex.UIText.time_some_day), dbcMiscItem.double_exp_hour / 24);
		else
			this.Duration.text = string.Format(DbcManager.GetUIText(garravex.UIText.time_some_hour), dbcMiscItem.double_exp_hour);
		string desc = DbcManager.GetGlobalText(dbcMiscItem.desc_lang_id);
		// The description text is used as a format string with the hour count as its only
		// argument, and it is hidden when empty.
		if (!string.IsNullOrEmpty(desc))
		{
			this.Description.gameObject.SetActive(true);
			this.Description.text = string.Format(desc, dbcMiscItem.double_exp_hour);
		}
		else
		{
			this.Description.gameObject.SetActive(false);
		}

		// Only Buy and Cancel are shown. Ok is hidden, and it would close the panel just like
		// Cancel.
		BuyBtn.gameObject.SetActive(true);
        CancelBtn.gameObject.SetActive(true);
		OkBtn.gameObject.SetActive(false);
	}

	private void OnBuyClick()
	{
		// This panel closes, and the confirm panel receives the same row, so the diamond check and
		// the request happen there.
		GameUI.Close(this.DbcPanel.id);
		GameUI.Open(garravex.PanelId.diamond_shop_buy_confirm, mDbcDiamondShop);
	}

	private void OnCancelClick()
	{
		GameUI.Close(this.DbcPanel.id);
	}

	private void OnOkClick()
	{
		GameUI.Close(this.DbcPanel.id);
	}
}
