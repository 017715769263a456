/*
 * Glory shop tab. One grid lists glory shop items followed by glory tech items, and both kinds are
 * shown with GloryShopCell. Handlers registered in OnStart answer buy replies with alerts and
 * redraw the visible cells on shop or tech update pushes. Showing the tab also redraws the cells.
 * The optimizer is created in OnStart, so OnTableShow and the update handlers need OnStart to have
 * run first.
 */
using System;
using pb;
using pb.shop;
using garravex;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class TableShopGlory : PanelTable
{
    public ScrollRect GoodsScroll;
    public UIGridLayoutGroup GridLayoutGroup;

    private UnityEngine.Object mCellPrefab         = null;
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
        RegisterProtocolEvent<S_GLORY_SHOP_UPDATE>(OPCODE.SHOP_S_GLORY_SHOP_UPDATE, OnGloryShopUpdate);
        RegisterProtocolEvent<S_TECH_UPDATE>(OPCODE.SHOP_S_TECH_UPDATE, OnGloryTechUpdate);


        RegisterProtocolEvent<S_GLORY_SHOP_BUY>(OPCODE.SHOP_S_GLORY_SHOP_BUY, OnGloryShopBuy);
        RegisterProtocolEvent<S_TECH_BUY>(OPCODE.SHOP_S_TECH_BUY, OnGloryTechBuy);

        mCellPrefab = ResourceManager.Load("Prefab/City/Shop", "GloryShopCell");
        mScrollOptimizer            = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
        // Shop and tech rows share one list, so the cell count is the sum of both table sizes.
        mScrollOptimizer.SetMaxCell(DbcManager.GloryShop.Count + DbcManager.GloryTech.Count);
        mScrollOptimizer.start = true;
    }

    /// <summary>
    /// Redraws the visible cells each time the tab is shown, so they pick up any data that changed
    /// while it was hidden.
    /// </summary>
    protected override void OnTableShow()
    {
        mScrollOptimizer.UpdateCell();
    }

    private void OnGloryShopUpdate(S_GLORY_SHOP_UPDATE msg)
    {
        mScrollOptimizer.UpdateCell();
    }

    private void OnGloryTechUpdate(S_TECH_UPDATE msg)
    {
        mScrollOptimizer.UpdateCell();
    }

    private void OnGloryShopBuy(S_GLORY_SHOP_BUY msg)
    {
        switch (msg.error_code)
        {
            case S_GLORY_SHOP_BUY.ERROR_CODE.OK:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_shop_buy_complete));
                break;
            case S_GLORY_SHOP_BUY.ERROR_CODE.NOT_ENOUGH_GLORY:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_glory_not_enough));
                break;
            // Only the shop reply handles a buy limit and a full card bag; OnGloryTechBuy handles
            // only success and too little glory.
            case S_GLORY_SHOP_BUY.ERROR_CODE.BUY_COUNT_LIMIT:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_shop_no_buy_times));
                break;
            case S_GLORY_SHOP_BUY.ERROR_CODE.CARD_BAG_FULL:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_card_bag_full));
                break;
            // Any other code shows a generic alert and is logged.
            default:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_unknow_error));
                Debugger.LogError("荣誉商店购买失败，错误码：" + msg.error_code);
                break;
        }
    }

    private void OnGloryTechBuy(S_TECH_BUY msg)
    {
        switch (msg.error_code)
        {
            case S_TECH_BUY.ERROR_CODE.OK:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_shop_buy_complete));
                break;
            case S_TECH_BUY.ERROR_CODE.NOT_ENOUGH_GLORY:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_glory_not_enough));
                break;
            default:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_unknow_error));
                Debugger.LogError("荣誉科技购买失败，错误码：" + msg.error_code);
                break;
        }
    }

    private GameObject OnBuildCell(int index)
    {
        return index < (DbcManager.GloryShop.Count + DbcManager.GloryTech.Count) ? UnityEngine.Object.Instantiate(mCellPrefab) as GameObject : null;
    }

    /// <summary>
    /// Indexes below GloryShop.Count map to shop rows and the rest map to tech rows shifted down.
    /// With 5 shop rows and 3 tech rows, index 6 shows GloryTech[1], and index 8 or more shows
    /// nothing.
    /// </summary>
    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < DbcManager.GloryShop.Count)
        {
            GloryShopCell gloryShopCell = cell as GloryShopCell;
            gloryShopCell.Refresh(DbcManager.GloryShop[index]);
        }
        else if (index < (DbcManager.GloryShop.Count + DbcManager.GloryTech.Count))
        {
            GloryShopCell gloryShopCell = cell as GloryShopCell;
            gloryShopCell.Refresh(DbcManager.GloryTech[index - DbcManager.GloryShop.Count]);
        }
    }
}
