/*
 * Diamond shop tab. It fills a ScrollOptimizer1 grid with one DiamondShopCell per diamond shop
 * table row and shows an alert for each buy reply from the server. Update drives the optimizer,
 * which does nothing until OnStart has created it.
 */
using System;
using pb;
using pb.shop;
using garravex;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class TableShopDiamond : PanelTable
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
        RegisterProtocolEvent<S_DIAMOND_SHOP_BUY>(OPCODE.SHOP_S_DIAMOND_SHOP_BUY, OnDiamondShopBuy);

        mCellPrefab = ResourceManager.Load("Prefab/City/Shop", "DiamondShopCell");
        mScrollOptimizer            = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
        // The cell count is fixed at the table size when the tab starts; OnBuildCell and
        // OnUpdateCell use the same bound.
        mScrollOptimizer.SetMaxCell(DbcManager.DiamondShop.Count);
        mScrollOptimizer.start = true;
    }

    private void OnDiamondShopBuy(S_DIAMOND_SHOP_BUY msg)
    {
        switch (msg.error_code)
        {
            case S_DIAMOND_SHOP_BUY.ERROR_CODE.OK:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_shop_buy_complete));
                break;
            case S_DIAMOND_SHOP_BUY.ERROR_CODE.NOT_ENOUGH_DIAMOND:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_diamond_not_enough));
                break;
            // Codes other than success and too few diamonds show a generic alert and are logged
            // with their code.
            default:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_unknow_error));
                Debugger.LogError("钻石商店购买失败，错误码：" + msg.error_code);
                break;
        }
    }

    /// <summary>
    /// Returns null for indexes past the table, so no cell is made for them.
    /// </summary>
    private GameObject OnBuildCell(int index)
    {
        return index < DbcManager.DiamondShop.Count ? UnityEngine.Object.Instantiate(mCellPrefab) as GameObject : null;
    }

    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < DbcManager.DiamondShop.Count)
        {
            DiamondShopCell diamondShopCell = cell as DiamondShopCell;
            diamondShopCell.Refresh(DbcManager.DiamondShop[index]);
        }
    }
}
