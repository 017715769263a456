/*
 * Confirmation popup for a diamond shop purchase. It puts the row's price into the popup text. On
 * OK it checks the player's diamonds and, for energy and ticket items, whether the player is
 * already at the maximum, then sends the buy request for the row's slot.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using pb;

public class PanelDiamondShopBuyConfirm : PanelConfirm
{
	private garravex.DiamondShop mDbcDiamondShop;

	#region DbcPanel

    protected override void OnBegin()
	{
        this.InvokeArgs<garravex.DiamondShop>(OnOpen);
    }
    #endregion

	private void OnOpen(garravex.DiamondShop dbcDiamondShop)
	{
		mDbcDiamondShop = dbcDiamondShop;

		this.SetContent(string.Format(DbcManager.GetUIText(garravex.UIText.popup_buy_with_diamond), mDbcDiamondShop.price));
	}

	protected override void OnOkClick()
	{
		// The panel closes before any check, so a failed check replaces it with the deficiency or
		// alert panel instead of leaving it open.
		GameUI.Close(this.DbcPanel.id);
		if(Data.PlayerDataMgr.User.BaseAttr.Diamond < mDbcDiamondShop.price)
		{
			GameUI.Open(garravex.PanelId.diamond_deficiency);
			return;
		}

		// Misc items of type MSI_MAX_ENERGY or MSI_MAX_TICKET are refused while energy or tickets
		// are at or above their maximum. Other goods skip this check.
		if(mDbcDiamondShop.goods_type == commdef.DIAMOND_SHOP_GOODS.DSG_MISC)
		{
			garravex.MiscItem dbcGameItem = DbcManager.GetMiscItem(mDbcDiamondShop.misc_item_id);
			if (dbcGameItem.type == commdef.MISC_ITEM_TYPE.MSI_MAX_ENERGY)
			{
				if (Data.PlayerDataMgr.User.BaseAttr.Energy >= Data.PlayerDataMgr.User.BaseAttr.MaxEnergy)
				{
					GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_energy_sufficient_cannot_buy));
					return;
				}
			}
			else if (dbcGameItem.type == commdef.MISC_ITEM_TYPE.MSI_MAX_TICKET)
			{
				if (Data.PlayerDataMgr.User.BaseAttr.Ticket >= Data.PlayerDataMgr.User.BaseAttr.MaxTicket)
				{
					GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_ticket_sufficient_cannot_buy));
					return;
				}
			}
		}

		pb.shop.C_DIAMOND_SHOP_BUY cmdInfo = new pb.shop.C_DIAMOND_SHOP_BUY();
		cmdInfo.slot = mDbcDiamondShop.slot;
		Session.SendMessage(pb.OPCODE.SHOP_C_DIAMOND_SHOP_BUY, cmdInfo);

		// The sound plays right after the request is sent, without waiting for a reply.
		SeManager.Play(Data.PlayerDataMgr.Config.SeComSell);
	}

	protected override void OnCancelClick()
	{
		GameUI.Close(this.DbcPanel.id);
	}
}
