/*
 * Paid shop tab. BuildDbcPayShopList picks the pay shop table rows that are visible in the current
 * build, and a ScrollOptimizer1 grid shows one PayShopCell per picked row. Update pushes from the
 * server only redraw the visible cells.
 */
using System;
using System.Collections.Generic;
using pb;
using pb.shop;
using garravex;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;

public class TableShopPay : PanelTable
{
    public ScrollRect GoodsScroll;
    public UIGridLayoutGroup GridLayoutGroup;

    private UnityEngine.Object mCellPrefab                  = null;
    private ScrollOptimizer1   mScrollOptimizer             = null;
    /// <summary>
    /// Rows filtered from DbcManager.PayShop in OnStart; cell building and filling index into this
    /// list, not into the table.
    /// </summary>
    private List<garravex.PayShop>  mDbcPayShopList              = new List<garravex.PayShop>();

    private void Update()
    {
        if (null != mScrollOptimizer)
        {
            mScrollOptimizer.Update();
        }
    }

    protected override void OnStart()
    {
        RegisterProtocolEvent<S_PAY_SHOP_UPDATE>(OPCODE.SHOP_S_PAY_SHOP_UPDATE, OnPayShopUpdate);

        BuildDbcPayShopList();
        mCellPrefab = ResourceManager.Load("Prefab/City/Shop", "PayShopCell");
        mScrollOptimizer            = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
        // The cell count is set once from the filtered list, so later updates do not change it.
        mScrollOptimizer.SetMaxCell(mDbcPayShopList.Count);
        mScrollOptimizer.start = true;
    }

    private void OnPayShopUpdate(S_PAY_SHOP_UPDATE msg)
    {
        mScrollOptimizer.UpdateCell();
    }

    private GameObject OnBuildCell(int index)
    {
        return index < mDbcPayShopList.Count ? UnityEngine.Object.Instantiate(mCellPrefab) as GameObject : null;
    }

    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < mDbcPayShopList.Count)
        {
            PayShopCell payShopCell = cell as PayShopCell;
            payShopCell.Refresh(mDbcPayShopList[index]);
        }
    }

    private void BuildDbcPayShopList()
    {
        // Cleared first so that a second call does not add duplicates.
        mDbcPayShopList.Clear();
        for (int i = 0; i < DbcManager.PayShop.Count; ++i)
        {
            garravex.PayShop dbcPayShop = DbcManager.PayShop[i];
            // Submit builds keep rows with submit_state set and other builds keep rows with
            // normal_state set; a row with neither flag never appears.
            if (GameConfig.IsSubmitVersion())
            {
                if (dbcPayShop.submit_state)
                {
                    mDbcPayShopList.Add(dbcPayShop);
                }
            }
            else
            {
                if (dbcPayShop.normal_state)
                {
                    mDbcPayShopList.Add(dbcPayShop);
                }
            }
        }
    }
}
