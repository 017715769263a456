/*
 * Popup listing pay-shop goods in a recycled scrolling grid, together with the player's energy,
 * gold and diamond totals. The currency labels refresh on open and on every user update message. A
 * pay-shop update message refreshes the cells. ScrollOptimizer1 builds cells through OnBuildCell
 * and fills them through OnUpdateCell, one per entry of DbcManager.PayShop. Update drives it once
 * it exists.
 */
using UnityEngine;
using UnityEngine.UI;
using garravex;
using pb;
using common;

public class PanelPayShop : PanelPopupLarge
{
    public Text PanelName;
    
    public Text Energy;

    public Text Gold;

    public Text Diamond;

    public ScrollRect GoodsScroll;

    public UIGridLayoutGroup GridLayoutGroup;

    public Button CloseBtn;

    private Object mCellPrefab;
    /// <summary>
    /// Null until OnStart creates it, which is why Update checks it.
    /// </summary>
    private ScrollOptimizer1 mScrollOptimizer = null;

    void Update()
    {
        if (mScrollOptimizer != null)
        {
            mScrollOptimizer.Update();
        }
    }

    protected override void OnPreStart()
    {
        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);
        // Passed null because the handler ignores the message and reads the player data directly.
        OnUserUpdate(null);
    }

    protected override void OnStart()
    {
        RegisterProtocolEvent<user.S_UPDATE>(OPCODE.USER_S_UPDATE, OnUserUpdate);
        RegisterProtocolEvent<shop.S_PAY_SHOP_UPDATE>(OPCODE.SHOP_S_PAY_SHOP_UPDATE, OnPayShopUpdate);

        CloseBtn.onClick.AddListener(OnCloseClick);

        mCellPrefab = ResourceManager.Load("Prefab/City/Shop", "PayShopCell");
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
        mScrollOptimizer.SetMaxCell(DbcManager.PayShop.Count);
        mScrollOptimizer.start = true;
    }

    private void OnUserUpdate(user.S_UPDATE msg)
    {
        Energy.text = Data.PlayerDataMgr.User.BaseAttr.Energy.ToString();
        // "N0" adds group separators with no decimals in the current culture; for example, 1234567
        // shows as 1,234,567 in en-US.
        Gold.text = Data.PlayerDataMgr.User.BaseAttr.Gold.ToString("N0");
        Diamond.text = Data.PlayerDataMgr.User.BaseAttr.Diamond.ToString("N0");
    }

    private void OnPayShopUpdate(shop.S_PAY_SHOP_UPDATE msg)
    {
        mScrollOptimizer.UpdateCell();
    }

    private GameObject OnBuildCell(int index)
    {
        // Indices past the table size get no cell.
        return index < DbcManager.PayShop.Count ? Instantiate(mCellPrefab) as GameObject : null;
    }

    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < DbcManager.PayShop.Count)
        {
            PayShopCell payShopCell = cell as PayShopCell;
            // Each cell's content is shrunk to 91.4% in X and Y.
            payShopCell.Container.localScale = new Vector3(0.914f, 0.914f, 1f);
            payShopCell.Refresh(DbcManager.PayShop[index]);
        }
    }

    private void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
