/*
 * The guild shop table lists guild shop goods followed by guild tech items in one scrolling grid.
 * ScrollOptimizer1 builds and refills cells on demand, and Update drives it every frame. Server
 * updates for the shop or tech lists redraw the visible cells. Buy replies show an alert chosen by
 * error code. OnStart must run before OnTableShow, because it creates the optimizer that
 * OnTableShow uses.
 */
using pb;
using garravex;
using static Data;
using common;

public class TableGuildShop : PanelTable
{
    public UnityEngine.UI.ScrollRect GoodsScroll = null;
    public UIGridLayoutGroup GridLayoutGroup = null;
    private UnityEngine.Object mCellPrefab = null;
    private ScrollOptimizer1 mScrollOptimizer = null;

    void Update()
    {
        // The optimizer is null until OnStart creates it, so frames before then skip it.
        if (mScrollOptimizer != null)
        {
            mScrollOptimizer.Update();
        }
    }

    protected override void OnStart()
    {
        // The four server replies are registered before the grid is set up, so updates and buy
        // results redraw the cells or show alerts.
        this.RegisterProtocolEvent<shop.S_GUILD_SHOP_UPDATE>(OPCODE.SHOP_S_GUILD_SHOP_UPDATE, OnGuildShopUpdate);
        this.RegisterProtocolEvent<shop.S_GUILD_TECH_UPDATE>(OPCODE.SHOP_S_GUILD_TECH_UPDATE, OnGuildTechUpdate);
        this.RegisterProtocolEvent<shop.S_GUILD_SHOP_BUY>(OPCODE.SHOP_S_GUILD_SHOP_BUY, OnGuildShopBuy);
        this.RegisterProtocolEvent<shop.S_GUILD_TECH_BUY>(OPCODE.SHOP_S_GUILD_TECH_BUY, OnGuildTechBuy);
        mCellPrefab = ResourceManager.Load("Prefab/City/Shop", "GuildShopCell");
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
        // The grid holds one cell for each shop entry plus one for each tech entry.
        mScrollOptimizer.SetMaxCell(DbcManager.GuildShop.Count + DbcManager.GuildTech.Count);
        mScrollOptimizer.start = true;
    }

    protected override void OnTableShow()
    {
        // Each time the table is shown, the visible cells are redrawn, so data that changed while
        // it was hidden appears.
        mScrollOptimizer.UpdateCell();
    }

    void OnGuildShopUpdate(shop.S_GUILD_SHOP_UPDATE msg)
    {
        mScrollOptimizer.UpdateCell();
    }

    void OnGuildTechUpdate(shop.S_GUILD_TECH_UPDATE msg)
    {
        mScrollOptimizer.UpdateCell();
    }

    void OnGuildShopBuy(shop.S_GUILD_SHOP_BUY msg)
    {
        // Each known failure code maps to its own alert. Any other code shows the unknown-error
        // alert and logs the raw code.
        switch (msg.error_code)
        {
            case shop.S_GUILD_SHOP_BUY.ERROR_CODE.OK:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_shop_buy_complete));
                break;
            case shop.S_GUILD_SHOP_BUY.ERROR_CODE.NOT_ENOUGH_POINT:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_guild_point_not_enough));
                break;
            case shop.S_GUILD_SHOP_BUY.ERROR_CODE.BUY_COUNT_LIMIT:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_shop_no_buy_times));
                break;
            case shop.S_GUILD_SHOP_BUY.ERROR_CODE.CARD_BAG_FULL:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_card_bag_full));
                break;
            default:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_unknow_error)); 
                UnityEngine.Debugger.LogError("公会商店购买失败，错误码：" + msg.error_code);
                break;
        }
    }

    void OnGuildTechBuy(shop.S_GUILD_TECH_BUY msg)
    {
        switch (msg.error_code)
        {
            // Tech purchases handle only success and a lack of points. Every other code falls to
            // the unknown-error alert and the log.
            case shop.S_GUILD_TECH_BUY.ERROR_CODE.OK:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_shop_buy_complete));
                break;
            case shop.S_GUILD_TECH_BUY.ERROR_CODE.NOT_ENOUGH_POINT:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_guild_point_not_enough));
                break;
            default:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_unknow_error)); 
                UnityEngine.Debugger.LogError("荣誉科技购买失败，错误码：" + msg.error_code);
                break;
        }
    }

    UnityEngine.GameObject OnBuildCell(int index)
    {
        // An index past the combined count gets no cell, and null is returned.
        if (index < DbcManager.GuildShop.Count + DbcManager.GuildTech.Count)
        {
            return UnityEngine.Object.Instantiate(mCellPrefab) as UnityEngine.GameObject;
        }
        else
        {
            return null;
        }
    }

    void OnUpdateCell(int index, ScrollCell cell)
    {
        // Shop entries come first, then tech entries. For example, with 5 shop entries and 3 tech
        // entries, indexes 0 to 4 are shop items, and index 6 maps to GuildTech[1].
        if (index < DbcManager.GuildShop.Count)
        {
            GuildShopCell guildShopCell = (GuildShopCell)cell;
            // The container's scale is reset to one before each fill, so a reused cell starts at
            // full size.
            guildShopCell.Container.localScale = UnityEngine.Vector3.one;
            guildShopCell.Refresh(DbcManager.GuildShop[index]);
        }
        else if (index < DbcManager.GuildShop.Count + DbcManager.GuildTech.Count)
        {
            GuildShopCell guildShopCell = (GuildShopCell)cell;
            guildShopCell.Container.localScale = UnityEngine.Vector3.one;
            guildShopCell.Refresh(DbcManager.GuildTech[index - DbcManager.GuildShop.Count]);
        } 
    }
}
