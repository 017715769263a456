/*
 * Confirms a magic shop purchase by slot id. It reads the slot's gold price from the user's magic
 * shop cells when shown and again on OK. If gold is below that price it opens the gold deficiency
 * panel. Otherwise it sends a magic shop buy request for the slot and plays the configured
 * SeComSell sound.
 */
using UnityEngine;

public class PanelMagicShopBuyConfirm : PanelConfirm
{
    private int mSlotId;

    public PanelMagicShopBuyConfirm()
    {
    }

    protected override void OnBegin()
    {
        this.InvokeArgs<int>(OnOpen);
    }

    private void OnOpen(int slotId)
    {
        mSlotId = slotId;

        MagicShopCellInfo magicShopCellInfo;
        Data.PlayerDataMgr.User.MagicShopInfo.SlotId2ShopCellInfo.TryGetValue(mSlotId, out magicShopCellInfo);

        SetContent(string.Format(DbcManager.GetUIText(garravex.UIText.popup_buy_with_gold), magicShopCellInfo.Goods.Price));
    }

    protected override void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);

        MagicShopCellInfo magicShopCellInfo;
        Data.PlayerDataMgr.User.MagicShopInfo.SlotId2ShopCellInfo.TryGetValue(mSlotId, out magicShopCellInfo);

        if (Data.PlayerDataMgr.User.BaseAttr.Gold < magicShopCellInfo.Goods.Price)
        {
            GameUI.Open(garravex.PanelId.gold_deficiency);
            return;
        }

        Session.SendMessage(pb.OPCODE.SHOP_C_MAGIC_SHOP_BUY, new pb.shop.C_MAGIC_SHOP_BUY()
        {
            slot = mSlotId
        });
        SeManager.Play(Data.PlayerDataMgr.Config.SeComSell);
    }

    protected override void OnCancelClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
