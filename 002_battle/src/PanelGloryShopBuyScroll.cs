/*
 * Shows a glory shop scroll entry through the base scroll view and chooses which buttons appear.
 * Buy and Cancel show while the entry can still be bought; only OK shows once its buy limit is
 * reached. The entry is read in OnPreBegin. Buy closes this panel and opens the glory shop buy
 * confirm panel with the same entry.
 */
using UnityEngine;

public class PanelGloryShopBuyScroll : PanelShopBuyScroll
{
    private garravex.GloryShop mDbcGloryShop;

    public PanelGloryShopBuyScroll()
    {
    }

    protected override void OnPreBegin()
    {
        this.InvokeArgs<garravex.GloryShop>(OnOpen);
    }

    protected override void OnBegin()
    {
    }

    private void OnOpen(garravex.GloryShop dbcGloryShop)
    {
        mDbcGloryShop = dbcGloryShop;

        Refresh(mDbcGloryShop.scroll_type, mDbcGloryShop.count);

        ShopBuyLimitInfo limitInfo;
        // A slot with no purchase record counts as not limited, so Buy and Cancel show. A limit
        // type of none also keeps Buy regardless of count; otherwise a limit of 3 with 3 bought
        // hides Buy.
        if (Data.PlayerDataMgr.User.SlotId2GloryShopBuyLimitInfo.TryGetValue(mDbcGloryShop.slot, out limitInfo))
        {
            if (mDbcGloryShop.buy_limit_type != commdef.BUY_LIMIT_TYPE.BLT_NONE &&
                limitInfo.BoughtTimes >= mDbcGloryShop.buy_limit_count)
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
        GameUI.Open(garravex.PanelId.glory_shop_buy_confirm, mDbcGloryShop);
    }
}
