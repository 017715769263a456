/*
 * Shows a rune offered in a magic shop slot, with its details and set effect text taken from the
 * slot's goods. Buy checks the rune bag against the configured rune bag cap. A count at or above
 * the cap shows an alert and stops; otherwise the slot id goes to the magic shop buy confirm
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelMagicShopBuyRune : PanelShopBuyRune
{
    private int mSlotId;

    public PanelMagicShopBuyRune()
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
        RuneDetail.Refresh(magicShopCellInfo.Goods.Rune);
        RuneSetEffectDesc.text = common.Logic.GetRuneDescWithColon(magicShopCellInfo.Goods.Rune.Type);

        BuyBtn.gameObject.SetActive(true);
        CancelBtn.gameObject.SetActive(true);
        OkBtn.gameObject.SetActive(false);
    }

    protected override void OnBuyClick()
    {
        GameUI.Close(DbcPanel.id);

        garravex.Config dbcConfig = DbcManager.GetConfig();
        if (common.Logic.GetBagRuneCount() >= dbcConfig.rune_bag_capacity_limit)
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_rune_bag_full));
            return;
        }

        GameUI.Open(garravex.PanelId.magic_shop_buy_confirm, mSlotId);
    }
}
