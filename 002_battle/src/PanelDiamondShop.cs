/*
 * Diamond shop popup that lists every DiamondShop row in a scroll view. ScrollOptimizer1 builds
 * and refreshes the cells, and Update drives it once it exists. The currency labels fill from user
 * data at start and again on each user update message. Each purchase reply opens an alert chosen
 * by its error code.
 */
using pb;
using pb.shop;
using pb.user;
using UnityEngine;
using UnityEngine.UI;

public class PanelDiamondShop : PanelPopupLarge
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
    /// Null until OnStart creates it, so Update does nothing before then.
    /// </summary>
    private ScrollOptimizer1 mScrollOptimizer = null;

    private void Update()
    {
        if (null != mScrollOptimizer)
        {
            mScrollOptimizer.Update();
        }
    }

    protected override void OnPreStart()
    {
        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);
        // Passing null works because OnUserUpdate reads the player's data, not the message.
        OnUserUpdate(null);
    }

    protected override void OnStart()
    {
        RegisterProtocolEvent<S_UPDATE>(OPCODE.USER_S_UPDATE, OnUserUpdate);
        RegisterProtocolEvent<S_DIAMOND_SHOP_BUY>(OPCODE.SHOP_S_DIAMOND_SHOP_BUY, OnDiamondShopBuy);
        CloseBtn.onClick.AddListener(OnCloseClick);

        mCellPrefab = ResourceManager.Load("Prefab/City/Shop", "DiamondShopCell");
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
        // The optimizer is given the row count and calls OnBuildCell and OnUpdateCell by row
        // index.
        mScrollOptimizer.SetMaxCell(DbcManager.DiamondShop.Count);
        mScrollOptimizer.start = true;
    }

    private void OnUserUpdate(S_UPDATE msg)
    {
        Energy.text = Data.PlayerDataMgr.User.BaseAttr.Energy.ToString();
        // N0 adds group separators and drops decimals; in an English culture 12345 shows as
        // "12,345".
        Gold.text = Data.PlayerDataMgr.User.BaseAttr.Gold.ToString("N0");
        Diamond.text = Data.PlayerDataMgr.User.BaseAttr.Diamond.ToString("N0");
    }

    private void OnDiamondShopBuy(S_DIAMOND_SHOP_BUY msg)
    {
        switch (msg.error_code)
        {
            case S_DIAMOND_SHOP_BUY.ERROR_CODE.OK:
                {
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_shop_buy_complete));
                }
                break;

            case S_DIAMOND_SHOP_BUY.ERROR_CODE.NOT_ENOUGH_DIAMOND:
                {
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_diamond_not_enough));
                }
                break;

            default:
                {
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_unknow_error));
                    // Error codes not listed above show a generic alert and log the code.
                    Debugger.LogError("钻石商店购买失败，错误码：" + msg.error_code);
                }
                break;
        }
    }

    private GameObject OnBuildCell(int index)
    {
        // Indexes past the row count build no cell and return null.
        if (index < DbcManager.DiamondShop.Count)
        {
            return Instantiate(mCellPrefab) as GameObject;
        }

        return null;
    }

    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < DbcManager.DiamondShop.Count)
        {
            DiamondShopCell diamondCell = cell as DiamondShopCell;
            // Each refresh sets the cell's container scale before filling it with the row at the
            // same index.
            diamondCell.Container.localScale = new Vector3(0.914f, 0.914f, 1f);
            diamondCell.Refresh(DbcManager.DiamondShop[index]);
        }
    }

    private void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
