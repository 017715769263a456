/*
 * Gift pack popup for the diamond shop. It shows the pack named by the row's gift_pack_id and
 * routes Buy through the diamond confirm panel with the same row.
 */
using UnityEngine;

using pb;
using garravex;

public class PanelDiamondShopBuyPackage : PanelShopBuyPackage
{
	private garravex.DiamondShop mDbcDiamondShop;
	#region DbcPanel
	protected override void OnPreBegin()
	{
		BuyBtn.gameObject.SetActive(true);
        CancelBtn.gameObject.SetActive(true);
		OkBtn.gameObject.SetActive(false);

		this.InvokeArgs<garravex.DiamondShop>(OnOpen);
	}

	/// <summary>
	/// Left empty, so the base OnBegin body does not run; the row is read in OnPreBegin instead.
	/// </summary>
	protected override void OnBegin()
	{
	}
	#endregion

	private void OnOpen(garravex.DiamondShop dbcDiamondShop)
	{
		mDbcDiamondShop = dbcDiamondShop;
		SetPackage(mDbcDiamondShop.gift_pack_id);
	}

	protected override void OnBuyClick()
	{
		GameUI.Close(this.DbcPanel.id);

		GameUI.Open(garravex.PanelId.diamond_shop_buy_confirm, mDbcDiamondShop);
	}
}
