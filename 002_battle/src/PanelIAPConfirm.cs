/*
 * Confirmation popup for an in-app purchase: it shows a price prompt for the product number it is
 * opened with, and OK closes it and starts the purchase through UnityPay.
 */
using garravex;

public class PanelIAPConfirm : PanelConfirm
{
    private int mProductId;

    protected override void OnBegin()
    {
        InvokeArgs<int>(OnOpen);
    }

    private void OnOpen(int productId)
    {
        this.mProductId = productId;

		SetContent(string.Format(DbcManager.GetUIText(UIText.popup_iap_confirm),
                               common.Logic.GetIapPriceString(productId)));
	}
	
	protected override void OnOkClick()
	{
		GameUI.Close(DbcPanel.id);

        // mProductId is the table key; the store id passed to Buy comes from that row's
        // product_id.
        PayProduct product = DbcManager.GetPayProduct(mProductId);
        UnityPay.Instance.Buy(product.product_id);
	}
    
	protected override void OnCancelClick()
	{
		GameUI.Close(DbcPanel.id);
	}
}
