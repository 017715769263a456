/*
 * Displays the guild shop's goods and tech items in one scrolling list, keeps the shown guild
 * points current, and reports the outcome of each purchase. OnStart wires the server messages and
 * the close button, then builds a ScrollOptimizer1 that calls back into OnBuildCell and
 * OnUpdateCell. Those callbacks treat the list as GuildShop rows followed by GuildTech rows.
 * Server updates to either table only ask the optimizer to refresh its cells. Leaving the guild or
 * the start of the weekly settlement closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 公会战商店
/// </summary>
public class PanelGuildBattleShop : PanelPopupLarge
{
    /// <summary>面板名称</summary>
    public Text PanelName;
    /// <summary>当前公会点数</summary>
    public Text GuildPoint;
    /// <summary>滑动区域控件</summary>
    public ScrollRect GoodsScroll;
    /// <summary>广场GridLayoutGroup控件</summary>
    public UIGridLayoutGroup GridLayoutGroup;
    /// <summary>关闭按钮</summary>
    public Button CloseBtn;

    // 商店商品格子预制
    Object mCellPrefab;
    // 滑动范围优化器
    ScrollOptimizer1 mScrollOptimizer;

    #region 系统函数
    /// <summary>
    /// Passes the frame tick on to the scroll optimizer; the null check covers frames before
    /// OnStart has created it.
    /// </summary>
    void Update()
    {
        if (mScrollOptimizer != null)
        {
            mScrollOptimizer.Update();
        }
    }

    protected override void OnPreStart()
    {
        // 文本
        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);
    }

    /// <summary>
    /// The prefab must be loaded before the optimizer is built, because OnBuildCell instantiates
    /// mCellPrefab whenever the optimizer asks for a cell.
    /// </summary>
    protected override void OnStart()
    {
        // 协议
        RegisterProtocolEvent<pb.user.S_UPDATE>(pb.OPCODE.USER_S_UPDATE, OnUserUpdate);
        RegisterProtocolEvent<pb.guild.S_LEAVE_GUILD>(pb.OPCODE.GUILD_S_LEAVE_GUILD, OnLeaveGuild);
        RegisterProtocolEvent<pb.guild.S_WEEKLY_SETTLE_START>(pb.OPCODE.GUILD_S_WEEKLY_SETTLE_START, OnWeeklySettleStart);
        RegisterProtocolEvent<pb.shop.S_GUILD_SHOP_UPDATE>(pb.OPCODE.SHOP_S_GUILD_SHOP_UPDATE, OnGuildShopUpdate);
        RegisterProtocolEvent<pb.shop.S_GUILD_TECH_UPDATE>(pb.OPCODE.SHOP_S_GUILD_TECH_UPDATE, OnGuildTechUpdate);
        RegisterProtocolEvent<pb.shop.S_GUILD_SHOP_BUY>(pb.OPCODE.SHOP_S_GUILD_SHOP_BUY, OnGuildShopBuy);
        RegisterProtocolEvent<pb.shop.S_GUILD_TECH_BUY>(pb.OPCODE.SHOP_S_GUILD_TECH_BUY, OnGuildTechBuy);

        // 按钮事件
        CloseBtn.onClick.AddListener(OnCloseClick);

        // 加载滑动列表
        mCellPrefab = ResourceManager.Load("Prefab/City/Shop", "GuildShopCell");
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
        // The cell count is the sum of both tables, with shop rows first and tech rows after; for
        // example, 10 shop entries and 5 tech entries give 15 cells.
        mScrollOptimizer.SetMaxCell(DbcManager.GuildShop.Count + DbcManager.GuildTech.Count);
        mScrollOptimizer.start = true;

        // 个人信息
        OnUserUpdate(null);
    }
    #endregion

    #region 事件响应
    /// <summary>玩家更新事件</summary>
    void OnUserUpdate(pb.user.S_UPDATE msg)
    {
        // The message is ignored and the value is read from the local player data, which is why
        // OnStart can call this with null to fill the label on open.
        GuildPoint.text = Data.PlayerDataMgr.User.BaseAttr.GuildPoint.ToString();
    }

    /// <summary>离开公会事件</summary>
    void OnLeaveGuild(pb.guild.S_LEAVE_GUILD msg)
    {
        // The panel is closed rather than refreshed, since the guild shop no longer applies once
        // the player has left the guild.
        GameUI.Close(DbcPanel.id);
    }

    /// <summary>周结算开始 事件</summary>
    void OnWeeklySettleStart(pb.guild.S_WEEKLY_SETTLE_START msg)
    {
        GameUI.Close(DbcPanel.id);
    }

    /// <summary>公会商店刷新 事件</summary>
    void OnGuildShopUpdate(pb.shop.S_GUILD_SHOP_UPDATE msg)
    {
        // No data is held in the panel, so a refresh of the cells is enough for them to read the
        // updated shop table again.
        mScrollOptimizer.UpdateCell();
    }

    /// <summary>荣誉商店刷新 事件</summary>
    void OnGuildTechUpdate(pb.shop.S_GUILD_TECH_UPDATE msg)
    {
        mScrollOptimizer.UpdateCell();
    }

    /// <summary>公会商品购买回应 事件</summary>
    void OnGuildShopBuy(pb.shop.S_GUILD_SHOP_BUY msg)
    {
        // Each known error code maps to its own alert text; any other code shows a generic error
        // and is also logged with its value.
        switch (msg.error_code)
        {
            case pb.shop.S_GUILD_SHOP_BUY.ERROR_CODE.OK:
                {
                    // 购买成功
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_shop_buy_complete));
                }
                break;
            case pb.shop.S_GUILD_SHOP_BUY.ERROR_CODE.NOT_ENOUGH_POINT:
                {
                    // 公会点数不足
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_guild_point_not_enough));
                }
                break;
            case pb.shop.S_GUILD_SHOP_BUY.ERROR_CODE.BUY_COUNT_LIMIT:
                {
                    // 购买次数到达上限
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_shop_no_buy_times));
                }
                break;
            case pb.shop.S_GUILD_SHOP_BUY.ERROR_CODE.CARD_BAG_FULL:
                {
                    // 卡包已满
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_card_bag_full));
                }
                break;
            default:
                {
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_unknow_error));
                    // Only unexpected codes reach the log; the known failures are normal player
                    // feedback.
                    Debugger.LogError("公会商店购买失败，错误码：" + msg.error_code);
                }
                break;
        }
    }

    /// <summary>荣誉商品购买回应 事件</summary>
    void OnGuildTechBuy(pb.shop.S_GUILD_TECH_BUY msg)
    {
        // Tech purchases have fewer failure cases than shop purchases; every code that is not
        // listed falls through to the generic alert and the log.
        switch (msg.error_code)
        {
            case pb.shop.S_GUILD_TECH_BUY.ERROR_CODE.OK:
                {
                    // 购买成功
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_shop_buy_complete));
                }
                break;
            case pb.shop.S_GUILD_TECH_BUY.ERROR_CODE.NOT_ENOUGH_POINT:
                {
                    // 公会点数不足
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_guild_point_not_enough));
                }
                break;
            default:
                {
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_unknow_error));
                    Debugger.LogError("荣誉科技购买失败，错误码：" + msg.error_code);
                }
                break;
        }
    }

    /// <summary>滑动格子创建</summary>
    GameObject OnBuildCell(int index)
    {
        // Indexes past the combined total get no cell, which keeps the optimizer from building
        // more rows than the two tables hold.
        if (index >= (DbcManager.GuildShop.Count + DbcManager.GuildTech.Count))
        {
            return null;
        }
        return Instantiate(mCellPrefab) as GameObject;
    }

    /// <summary>滑动格子刷新</summary>
    void OnUpdateCell(int index, ScrollCell cell)
    {
        // Shop rows come first. For example, with 10 shop entries and 5 tech entries, index 3
        // shows GuildShop[3] and index 12 falls to the tech branch.
        if (index < DbcManager.GuildShop.Count)
        {
            var cellGuildShop = cell as GuildShopCell;
            // Both kinds of row use the same GuildShopCell prefab, so the same scale is applied on
            // every refresh.
            cellGuildShop.Container.localScale = new Vector3(0.914f, 0.914f, 1);
            cellGuildShop.Refresh(DbcManager.GuildShop[index]);
        }
        else if (index < (DbcManager.GuildShop.Count + DbcManager.GuildTech.Count))
        {
            var cellGuildTech = cell as GuildShopCell;
            cellGuildTech.Container.localScale = new Vector3(0.914f, 0.914f, 1);
            // The shop count is subtracted to get the tech index; index 12 with 10 shop entries
            // reads GuildTech[2].
            cellGuildTech.Refresh(DbcManager.GuildTech[index - DbcManager.GuildShop.Count]);
        }
    }

    /// <summary>关闭</summary>
    void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
    #endregion
}
