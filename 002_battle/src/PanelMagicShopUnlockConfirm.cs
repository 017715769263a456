/*
 * Confirms unlocking a magic shop entry whose cost is paid in gold or diamonds, as set by its
 * unlock cost type. The content text and the balance check both branch on that type and reuse the
 * bag slot purchase wording. OK closes the panel, then either opens the matching deficiency panel
 * or sends an unlock request and plays the configured SeComSell sound.
 */
using UnityEngine;

public class PanelMagicShopUnlockConfirm : PanelConfirm
{
    private garravex.MagicShop mDbcMagicShop;

    public PanelMagicShopUnlockConfirm()
    {
    }

    protected override void OnBegin()
    {
        this.InvokeArgs<garravex.MagicShop>(OnOpen);
    }

    private void OnOpen(garravex.MagicShop dbcMagicShop)
    {
        mDbcMagicShop = dbcMagicShop;

        switch (mDbcMagicShop.unlock_cost_type)
        {
            case commdef.MAGIC_SHOP_UNLOCK_COST.BY_GOLD:
            {
                SetContent(string.Format(DbcManager.GetUIText(garravex.UIText.popup_buy_bag_slot_with_gold), mDbcMagicShop.unlock_cost));
            }
            break;
            case commdef.MAGIC_SHOP_UNLOCK_COST.BY_DIAMOND:
            {
                SetContent(string.Format(DbcManager.GetUIText(garravex.UIText.popup_buy_bag_slot_with_diamond), mDbcMagicShop.unlock_cost));
            }
            break;
        }
    }

    protected override void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);

        
        // A gold cost of 500 with 499 gold opens the gold deficiency panel and sends nothing,
        // while exactly 500 gold passes; diamonds follow the same rule.
        switch (mDbcMagicShop.unlock_cost_type)
        {
            case commdef.MAGIC_SHOP_UNLOCK_COST.BY_GOLD:
            {
                if (Data.PlayerDataMgr.User.BaseAttr.Gold < mDbcMagicShop.unlock_cost)
                {
                    GameUI.Open(garravex.PanelId.gold_deficiency);
                    return;
                }
            }
            break;
            case commdef.MAGIC_SHOP_UNLOCK_COST.BY_DIAMOND:
            {
                if (Data.PlayerDataMgr.User.BaseAttr.Diamond < mDbcMagicShop.unlock_cost)
                {
                    GameUI.Open(garravex.PanelId.diamond_deficiency);
                    return;
                }
            }
            break;
        }

        Session.SendMessage(pb.OPCODE.SHOP_C_MAGIC_SHOP_UNLOCK, new pb.shop.C_MAGIC_SHOP_UNLOCK());
        SeManager.Play(Data.PlayerDataMgr.Config.SeComSell);
    }

    protected override void OnCancelClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
