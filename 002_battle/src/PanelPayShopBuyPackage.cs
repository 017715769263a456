/*
 * Pay-shop version of the package popup. It takes a PayShop row as its open argument and fills the
 * shared package view from the row's gift_pack_id. It then applies the row's buy limit to the
 * buttons and sends Buy to the store confirmation for the row's product id.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelPayShopBuyPackage : PanelShopBuyPackage
{
    garravex.PayShop mDbcPayShop;

    protected override void OnPreBegin()
    {
        InvokeArgs<garravex.PayShop>(OnOpen);
    }

    protected override void OnBegin()
    {
    }

    void OnOpen(garravex.PayShop dbcPayShop)
    {
        mDbcPayShop = dbcPayShop;

        // SetPackage turns Buy and Cancel on every time, so the limit check has to come after it
        // to swap in the Ok button.
        SetPackage(mDbcPayShop.gift_pack_id);

        ShopBuyLimitInfo shopBuyLimitInfo;
        if (Data.PlayerDataMgr.User.SlotId2PayShopBuyLimitInfo.TryGetValue(mDbcPayShop.slot, out shopBuyLimitInfo))
        {
            if (mDbcPayShop.buy_limit_type != commdef.BUY_LIMIT_TYPE.BLT_NONE && shopBuyLimitInfo.BoughtTimes >= mDbcPayShop.buy_limit_count)
            {
                BuyBtn.gameObject.SetActive(false);
                CancelBtn.gameObject.SetActive(false);
                OkBtn.gameObject.SetActive(true);
            }
            else
            {
                BuyBtn.gameObject.SetActive(true);
                CancelBtn.gameObject.SetActive(true);
                OkBtn.gameObject.SetActive(false);
            }
        }
        else
        {
            BuyBtn.gameObject.SetActive(true);
            CancelBtn.gameObject.SetActive(true);
            OkBtn.gameObject.SetActive(false);
        }
    }

    protected override void OnBuyClick()
    {
        GameUI.Close(DbcPanel.id);
        GameUI.Open(garravex.PanelId.iap_confirm, mDbcPayShop.product_id);
    }
}
