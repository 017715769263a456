/*
 * Shows a guild shop scroll entry through the base scroll view and chooses its buttons. Buy and
 * Cancel show while the slot can still be bought; only OK shows once the bought count reaches the
 * limit. The entry is read in OnPreBegin, and Buy passes it on to the guild shop buy confirm
 * panel.
 */
using UnityEngine;

public class PanelGuildShopBuyScroll : PanelShopBuyScroll
{
    private garravex.GuildShop mDbcGuildShop;

    public PanelGuildShopBuyScroll()
    {
    }

    protected override void OnPreBegin()
    {
        this.InvokeArgs<garravex.GuildShop>(OnOpen);
    }

    protected override void OnBegin()
    {
    }

    private void OnOpen(garravex.GuildShop dbcGuildShop)
    {
        mDbcGuildShop = dbcGuildShop;

        Refresh(mDbcGuildShop.scroll_type, mDbcGuildShop.count);

        ShopBuyLimitInfo limitInfo;
        // A slot with no purchase record is treated as not yet limited. A limit of 2 with 1 bought
        // still shows Buy.
        if (Data.PlayerDataMgr.User.SlotId2GuildShopBuyLimitInfo.TryGetValue(mDbcGuildShop.slot, out limitInfo))
        {
            if (mDbcGuildShop.buy_limit_type != commdef.BUY_LIMIT_TYPE.BLT_NONE &&
                limitInfo.BoughtTimes >= mDbcGuildShop.buy_limit_count)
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
        GameUI.Open(garravex.PanelId.guild_shop_buy_confirm, mDbcGuildShop);
    }
}
