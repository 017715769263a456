/*
 * Magic shop tab whose goods come from the server. When the tab is shown it either asks the server
 * for the list, or draws the cached slots at once if they exist and no refresh is pending. The
 * list reply, a successful refresh and update pushes reset the countdown or redraw cells from the
 * player data. The refresh button only opens a confirm panel, and buy, unlock and refresh replies
 * are reported with alerts.
 */
using System;
using pb;
using pb.shop;
using garravex;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class TableShopMagic : PanelTable
{
    public ScrollRect GoodsScroll;
    public UIGridLayoutGroup GridLayoutGroup;
    public Text RefreshCountdownText;     //刷新倒计时
    public Text RefreshCost; //刷新花费
    public Button RefreshBtn;   //刷新按钮
    public Text RefreshBtnName;   //刷新按钮的名字

    private UnityEngine.Object mCellPrefab         = null;
    /// <summary>
    /// A LongCountdown added to the countdown text in OnStart. Its ExpiredUtc is set from the
    /// shop's RefreshUtc each time the list is drawn.
    /// </summary>
    private Countdown          mRefreshCountdown   = null;
    private ScrollOptimizer1   mScrollOptimizer    = null;

    private void Update()
    {

        if (null != mScrollOptimizer)
        {
            mScrollOptimizer.Update(); 
        }
    }

    protected override void OnStart()
    {
        RegisterProtocolEvent<S_MAGIC_SHOP_REFRESH_NOTIFY>(OPCODE.SHOP_S_MAGIC_SHOP_REFRESH_NOTIFY, OnMagicShopRefreshNotify);
        RegisterProtocolEvent<S_LIST_MAGIC_SHOP>(OPCODE.SHOP_S_LIST_MAGIC_SHOP, OnGetMagicShopList);
        RegisterProtocolEvent<S_MAGIC_SHOP_UPDATE>(OPCODE.SHOP_S_MAGIC_SHOP_UPDATE, OnMagicShopUpdate);
        RegisterProtocolEvent<S_REFRESH_MAGIC_SHOP>(OPCODE.SHOP_S_REFRESH_MAGIC_SHOP, OnRefreshMagicShop);
        RegisterProtocolEvent<S_MAGIC_SHOP_UNLOCK>(OPCODE.SHOP_S_MAGIC_SHOP_UNLOCK, OnMagicShopUnlock);
        RegisterProtocolEvent<S_MAGIC_SHOP_BUY>(OPCODE.SHOP_S_MAGIC_SHOP_BUY, OnMagicShopBuy);

        mRefreshCountdown = RefreshCountdownText.gameObject.AddComponent<LongCountdown>();
        mRefreshCountdown.Prefix = DbcManager.GetUIText(garravex.UIText.text_next_refresh_time);

        RefreshBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_refresh);
        garravex.Config config = DbcManager.GetConfig();
        RefreshCost.text = config.magic_shop_refresh_cost.ToString();
        RefreshBtn.onClick.AddListener(OnRefreshClick);

        mCellPrefab = ResourceManager.Load("Prefab/City/Shop", "MagicShopCell");
        // The optimizer is created without a cell count or start. Both are set only once the goods
        // list is known, in OnTableShow or OnGetMagicShopList.
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
    }

    protected override void OnTableShow()
    {
        // A pending refresh flag or an empty slot map means the cached list is not used. The list
        // is requested instead and drawn when S_LIST_MAGIC_SHOP arrives.
        if (Data.PlayerDataMgr.User.MagicShopRefresh ||
            (0 == Data.PlayerDataMgr.User.MagicShopInfo.SlotId2ShopCellInfo.Count))
        {
            // The request carries no fields.
            Session.SendMessage(OPCODE.SHOP_C_LIST_MAGIC_SHOP, new pb.shop.C_LIST_MAGIC_SHOP());
        }
        else
        {
            mRefreshCountdown.ExpiredUtc = Data.PlayerDataMgr.User.MagicShopInfo.RefreshUtc;

            // The cell count is the number of slots the player has, not the table size.
            mScrollOptimizer.SetMaxCell(Data.PlayerDataMgr.User.MagicShopInfo.SlotId2ShopCellInfo.Count);
            mScrollOptimizer.start = true;
            mScrollOptimizer.UpdateCell();
        }
    }

    /// <summary>
    /// A refresh notice from the server is answered by asking for the new list rather than
    /// redrawing the current data.
    /// </summary>
    private void OnMagicShopRefreshNotify(S_MAGIC_SHOP_REFRESH_NOTIFY msg)
    {
        Session.SendMessage(OPCODE.SHOP_C_LIST_MAGIC_SHOP, new pb.shop.C_LIST_MAGIC_SHOP());
    }

    private void OnGetMagicShopList(S_LIST_MAGIC_SHOP msg)
    {
        // Reads the player data rather than the message, then sets the countdown and cell count
        // and redraws, the same as the cached path in OnTableShow.
        mRefreshCountdown.ExpiredUtc = Data.PlayerDataMgr.User.MagicShopInfo.RefreshUtc;

        mScrollOptimizer.SetMaxCell(Data.PlayerDataMgr.User.MagicShopInfo.SlotId2ShopCellInfo.Count);
        mScrollOptimizer.start = true;
        mScrollOptimizer.UpdateCell();
    }

    private void OnMagicShopUpdate(S_MAGIC_SHOP_UPDATE msg)
    {
        mScrollOptimizer.UpdateCell();
    }

    private void OnRefreshMagicShop(S_REFRESH_MAGIC_SHOP msg)
    {
        switch (msg.error_code)
        {
            case S_REFRESH_MAGIC_SHOP.ERROR_CODE.OK:
                // A paid refresh keeps the cell count; it only resets the countdown and redraws.
                mRefreshCountdown.ExpiredUtc = Data.PlayerDataMgr.User.MagicShopInfo.RefreshUtc;
                mScrollOptimizer.UpdateCell(); 
                break;
            case S_REFRESH_MAGIC_SHOP.ERROR_CODE.NOT_ENOUGH_DIAMOND:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_diamond_not_enough));
                break;
            default:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_unknow_error));
                Debugger.LogError("刷新魔法商店失败，错误码：" + msg.error_code);
                break;
        }
    }

    private void OnMagicShopUnlock(S_MAGIC_SHOP_UNLOCK msg)
    {
        switch (msg.error_code)
        {
            // Success shows no alert here.
            case S_MAGIC_SHOP_UNLOCK.ERROR_CODE.OK:
                break;
            case S_MAGIC_SHOP_UNLOCK.ERROR_CODE.NOT_ENOUGH_GOLD:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_gold_not_enough));
                break;
            case S_MAGIC_SHOP_UNLOCK.ERROR_CODE.NOT_ENOUGH_DIAMOND:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_diamond_not_enough));
                break;
            case S_MAGIC_SHOP_UNLOCK.ERROR_CODE.ALL_UNLOCKED:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_cannot_unlock_shop_lock_duplicate));
                break;
            default:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_unknow_error));
                Debugger.LogError("魔法商店解锁失败，错误码：" + msg.error_code);
                break;
        }
    }

    private void OnMagicShopBuy(S_MAGIC_SHOP_BUY msg)
    {
        switch (msg.error_code)
        {
            case S_MAGIC_SHOP_BUY.ERROR_CODE.OK:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_shop_buy_complete));
                break;
            case S_MAGIC_SHOP_BUY.ERROR_CODE.NOT_ENOUGH_GOLD:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_gold_not_enough));
                break;
            case S_MAGIC_SHOP_BUY.ERROR_CODE.CARD_BAG_FULL:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_card_bag_full));
                break;
            case S_MAGIC_SHOP_BUY.ERROR_CODE.RUNE_BAG_FULL:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_rune_bag_full));
                break;
            default:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_unknow_error));
                Debugger.LogError("魔法商店购买失败，错误码：" + msg.error_code);
                break;
        }
    }

    /// <summary>
    /// Cells are built and filled only for indexes below the magic shop table size, while the cell
    /// count comes from the player's slots.
    /// </summary>
    private GameObject OnBuildCell(int index)
    {
        return index < DbcManager.MagicShop.Count ? UnityEngine.Object.Instantiate(mCellPrefab) as GameObject : null;
    }

    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < DbcManager.MagicShop.Count)
        {
            MagicShopCell magicShopCell = cell as MagicShopCell;
            magicShopCell.Refresh(DbcManager.MagicShop[index]);
        }
    }

    private void OnRefreshClick()
    {
        // Opens a confirmation panel instead of sending a refresh request from this tab.
        GameUI.Open(garravex.PanelId.magic_shop_refresh_confirm);
    }
}
