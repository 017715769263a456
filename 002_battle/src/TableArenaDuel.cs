/*
 * Shows the arena opponents supplied by the server, with a refresh button that has a cooldown
 * countdown. Showing the table requests the list. The get and refresh replies only report errors,
 * while the players and the next refresh time arrive in S_UPDATE_DUEL_LIST, which rebuilds the
 * sorted list and redraws the virtualized scroll. Choosing an opponent closes all panels and opens
 * the formation panel with the current scroll position, which can be passed back through
 * ScrollShowPosition and is applied on the next update.
 */
using garravex;
using pb;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TableArenaDuel : PanelTable
{
    private class DuelSortCompare : IComparer<pb.arena.DuelPlayer>
    {
        /// <summary>
        /// Sorts ascending by arena_point, with ties broken by ascending uid so the order is stable
        /// between updates. Example: 1200/uid 5, then 1200/uid 9, then 1500.
        /// </summary>
        public int Compare(pb.arena.DuelPlayer a, pb.arena.DuelPlayer b)
        {
            if (a.arena_point < b.arena_point)
                return -1;
            if (a.arena_point > b.arena_point)
                return 1;
            if (a.uid < b.uid)
                return -1;
            if (a.uid > b.uid)
                return 1;
            return 0;
        }
    }

    private Object mCellPrefab;
    private ScrollOptimizer1 mScrollOptimizer;
    private Countdown mRefreshCountdown;
    /// <summary>
    /// Server UTC time after which a refresh is allowed. It stays 0 until the first update.
    /// </summary>
    private long mNextRefreshUtc;
    private long mUtcNow;
    private List<pb.arena.DuelPlayer> mDuelPlayerList = new List<pb.arena.DuelPlayer>();
    // 返回竞技场比赛列表的滚动条位置
    private float mScrollShowPosition = -1f;
    /// <summary>
    /// -1 is the marker for no pending scroll position.
    /// </summary>
    public float ScrollShowPosition { set { mScrollShowPosition = value; } }

    public ScrollRect PlayerScroll;
    public UIGridLayoutGroup GridLayoutGroup;

    public Text RefreshCountdownText;
    public Text NoDuelText;
    public Button RefreshBtn;
    public Text RefreshBtnName; // 刷新按钮

    void Update()
    {
        if (mScrollOptimizer != null)
        {
            mScrollOptimizer.Update();
        }

        // The countdown text is hidden once the refresh time has passed. The time is checked only
        // while the text is visible.
        if (RefreshCountdownText.gameObject.activeSelf)
        {
            mUtcNow = Data.PlayerDataMgr.GetUtcNow();
            if(mNextRefreshUtc < mUtcNow)
            {
                RefreshCountdownText.gameObject.SetActive(false);
            }
        }
    }

    protected override void OnStart()
    {
        RegisterProtocolEvent<pb.arena.S_GET_DUEL_LIST>(OPCODE.ARENA_S_GET_DUEL_LIST, OnGetDuelPlayerList);
        RegisterProtocolEvent<pb.arena.S_REFRESH_DUEL_LIST>(OPCODE.ARENA_S_REFRESH_DUEL_LIST, OnRefreshDuelPlayerList);
        RegisterProtocolEvent<pb.arena.S_UPDATE_DUEL_LIST>(OPCODE.ARENA_S_UPDATE_DUEL_LIST, OnDuelPlayerUpdate);

        NoDuelText.text = DbcManager.GetUIText(UIText.text_no_arena_duel_info);
        NoDuelText.gameObject.SetActive(false);

        RefreshBtnName.text = DbcManager.GetUIText(UIText.btn_refresh);
        RefreshBtn.onClick.AddListener(OnRefreshClick);

        // 倒计时
        mRefreshCountdown = RefreshCountdownText.gameObject.AddComponent<ShortCountdown>();

        // 对战玩家
        mCellPrefab = ResourceManager.Load("Prefab/City/Arena", "ArenaDuelPlayerBar");
        // start is not set here; OnDuelPlayerUpdate sets it once data exists.
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
    }

    protected override void OnTableShow()
    {
        pb.arena.C_GET_DUEL_LIST req = new pb.arena.C_GET_DUEL_LIST();
        Session.SendMessage(OPCODE.ARENA_C_GET_DUEL_LIST, req);
    }

    void OnGetDuelPlayerList(pb.arena.S_GET_DUEL_LIST msg)
    {
        switch (msg.error_code)
        {
            case pb.arena.S_GET_DUEL_LIST.ERROR_CODE.OK:
                // The list is filled only by OnDuelPlayerUpdate, so OK needs no action here.
                break;
            case pb.arena.S_GET_DUEL_LIST.ERROR_CODE.DEFENSE_NOT_SET:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_not_place_formation_yet));
                break;
            default:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_unknow_error));
                Debugger.LogError("获取对战玩家列表失败，错误码：" + msg.error_code);
            	break;
        }
    }

    void OnRefreshDuelPlayerList(pb.arena.S_REFRESH_DUEL_LIST msg)
    {
        switch(msg.error_code)
        {
            case pb.arena.S_REFRESH_DUEL_LIST.ERROR_CODE.OK:
                break;
            case pb.arena.S_REFRESH_DUEL_LIST.ERROR_CODE.TIME_LIMIT:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_refresh_cooldowning));
                break;
            case pb.arena.S_REFRESH_DUEL_LIST.ERROR_CODE.DEFENSE_NOT_SET:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_not_place_formation_yet));
                break;
            default:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_unknow_error));
                Debugger.LogError("刷新对战玩家列表失败，错误码：" + msg.error_code);
                break;
        }
    }

    void OnDuelPlayerUpdate(pb.arena.S_UPDATE_DUEL_LIST msg)
    {
        mNextRefreshUtc = msg.next_refresh_utc;
        mRefreshCountdown.ExpiredUtc = mNextRefreshUtc;
        // Visible while the next refresh time hasn't passed. The >= here and the < in Update share
        // the same boundary.
        RefreshCountdownText.gameObject.SetActive(mNextRefreshUtc >= Data.PlayerDataMgr.GetUtcNow());

        BuildPlayerInfoList(msg.player);

        mScrollOptimizer.start = true;
        mScrollOptimizer.SetMaxCell(mDuelPlayerList.Count);
        mScrollOptimizer.UpdateCell();

        // 如果有滚动条的位置要指定，执行
        if (mScrollShowPosition != -1f)
        {
            // A stored position is applied once, after the cells are updated, then cleared.
            PlayerScroll.verticalNormalizedPosition = mScrollShowPosition;
            mScrollShowPosition = -1f;
        }

        NoDuelText.gameObject.SetActive(0 == mDuelPlayerList.Count);
    }

    private GameObject OnBuildCell(int index)
    {
        if (index >= mDuelPlayerList.Count)
            return null;

        GameObject go = Instantiate(mCellPrefab) as GameObject;

        return go;
    }
        
    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index >= mDuelPlayerList.Count)
            return;

        ArenaDuelPlayerBar playerBar = cell as ArenaDuelPlayerBar;
        playerBar.Refresh(mDuelPlayerList[index]);
        playerBar.ClickCallback = OnChallengeClick;
    }

    private void BuildPlayerInfoList(List<pb.arena.DuelPlayer> player)
    {
        // The list is rebuilt from scratch on each update. Sorting this copy leaves the message's
        // order untouched.
        mDuelPlayerList.Clear();

        for (int i = 0; i < player.Count; ++i)
        {
            pb.arena.DuelPlayer info = player[i];

            mDuelPlayerList.Add(info);
        }

        // 按竞技场积分排序
        if (mDuelPlayerList.Count > 1)
        {
            mDuelPlayerList.Sort(new DuelSortCompare());
        }
    }

    private void OnChallengeClick(long playerId)
    {
        GameUI.CloseAll();
        // Passes the scroll position so returning to this table can restore it through
        // ScrollShowPosition.
        GameUI.Open(PanelId.arena_duel_formation, playerId, PlayerScroll.verticalNormalizedPosition);
    }

    private void OnRefreshClick()
    {
        // 可刷新时间
        if(mNextRefreshUtc >= Data.PlayerDataMgr.GetUtcNow())
        {
            // Blocks the request on the client while the stored refresh time hasn't passed.
            GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_refresh_cooldowning));
            return;
        }
        pb.arena.C_REFRESH_DUEL_LIST req = new pb.arena.C_REFRESH_DUEL_LIST();
        Session.SendMessage(OPCODE.ARENA_C_REFRESH_DUEL_LIST, req);
    }
}
