/*
 * Shows the scroll type and count from a magic shop slot's goods with Buy and Cancel visible. Buy
 * forwards the slot id to the magic shop buy confirm panel without any bag check.
 */
using UnityEngine;

public class PanelMagicShopBuyScroll : PanelShopBuyScroll
{
    private int mSlotId;

    public PanelMagicShopBuyScroll()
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
        Refresh(magicShopCellInfo.Goods.Scroll.Type, magicShopCellInfo.Goods.Scroll.Count);

        BuyBtn.gameObject.SetActive(true);
        CancelBtn.gameObject.SetActive(true);
        OkBtn.gameObject.SetActive(false);
    }

    protected override void OnBuyClick()
    {
        GameUI.Close(DbcPanel.id);
        GameUI.Open(garravex.PanelId.magic_shop_buy_confirm, mSlotId);
    }
}
