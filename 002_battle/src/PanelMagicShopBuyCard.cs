/*
 * Shows a card offered in a magic shop slot. The slot id comes in as the open argument, and the
 * card template is looked up in the user's magic shop cells. Buy and Cancel always show here. Buy
 * refuses when the card bag is full, offering expansion unless capacity is at the configured cap.
 * Otherwise it opens the magic shop buy confirm panel with the slot id.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelMagicShopBuyCard : PanelShopBuyCard
{
    private int mSlotId;

    public PanelMagicShopBuyCard()
    {
    }

    protected override void OnPreBegin()
    {
        this.InvokeArgs<int>(OnOpen);
    }

    protected override void OnBegin()
    {
    }

    private void OnOpen(int slotId)
    {
        mSlotId = slotId;

        MagicShopCellInfo magicShopCellInfo;
        Data.PlayerDataMgr.User.MagicShopInfo.SlotId2ShopCellInfo.TryGetValue(mSlotId, out magicShopCellInfo);
        CardDetail.RefreshNormalCard(magicShopCellInfo.Goods.CardTemplateId, false, 0, true);

        BuyBtn.gameObject.SetActive(true);
        CancelBtn.gameObject.SetActive(true);
        OkBtn.gameObject.SetActive(false);
    }

    protected override void OnBuyClick()
    {
        GameUI.Close(DbcPanel.id);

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

        GameUI.Open(garravex.PanelId.magic_shop_buy_confirm, mSlotId);
    }
}
