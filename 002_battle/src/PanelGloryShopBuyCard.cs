/*
 * Card purchase popup for the glory shop. It shows the card for the row and swaps Buy and Cancel
 * for a single Ok once the slot's purchase limit is used up. On Buy it checks the card bag before
 * opening the glory shop confirm panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PanelGloryShopBuyCard : PanelShopBuyCard
{
    private garravex.GloryShop mDbcGloryShop;

    #region DbcPanel
    protected override void OnPreBegin()
    {
        this.InvokeArgs<garravex.GloryShop>(OnOpen);
    }

    protected override void OnBegin()
    {
    }
    #endregion

    private void OnOpen(garravex.GloryShop dbcGloryShop)
    {
        mDbcGloryShop = dbcGloryShop;

		// Only the demon card goods type refreshes the card detail; other types leave it
		// unchanged.
		switch (mDbcGloryShop.goods_type)
		{
			case commdef.GLORY_SHOP_GOODS.GSG_CARD_DEMON:
				CardDetail.RefreshDemonCard();
				break;
		}

		ShopBuyLimitInfo shopBuyLimitInfo;
		// The limit applies only when a purchase record exists and the row has a limit type. For
		// example, with buy_limit_count 1 and BoughtTimes 1, only Ok is shown.
		if (Data.PlayerDataMgr.User.SlotId2GloryShopBuyLimitInfo.TryGetValue(mDbcGloryShop.slot, out shopBuyLimitInfo)
			&& mDbcGloryShop.buy_limit_type != commdef.BUY_LIMIT_TYPE.BLT_NONE
			&& shopBuyLimitInfo.BoughtTimes >= mDbcGloryShop.buy_limit_count)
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

    protected override void OnBuyClick()
    {
        GameUI.Close(this.DbcPanel.id);

        // A full bag blocks the purchase. At the configured capacity ceiling only an alert is
        // shown; below it, the bag expansion panel opens.
        if (Data.PlayerDataMgr.User.CardId2BagCardInfo.Count >= Data.PlayerDataMgr.User.BaseAttr.BagCapacity)
        {
			garravex.Config dbcConfig = DbcManager.GetConfig();
			if (Data.PlayerDataMgr.User.BaseAttr.BagCapacity >= dbcConfig.card_bag_capacity_limit)
			{
				GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_card_bag_reach_limit));
			}
			else
			{
				GameUI.Open(garravex.PanelId.bag_full_expand);
			}
			return;
        }
        GameUI.Open(garravex.PanelId.glory_shop_buy_confirm, mDbcGloryShop);
    }
}
