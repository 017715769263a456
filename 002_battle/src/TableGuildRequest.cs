/*
 * Lists pending join applications to the player's guild in a recycled scroll list, sorted by
 * ApprovalSortCompare. It shows a count, an empty-list message and a refuse-all button that swaps
 * with a locked copy. The tab being shown, or a server report of an application added, removed or
 * all removed, rebuilds the list from the guild's application dictionary. Replies to refuse,
 * refuse-all and agree don't rebuild anything: they stay silent on OK and show an alert for each
 * failure code. The refuse-all button only opens a confirm panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


using pb;

public class TableGuildRequest : PanelTable
{
    // 申请文本
    public Text RequestCountText;
    public Text RequestCount;
    public Text NoRequestText;

    // 申请列表
    public ScrollRect RequestScroll;
    public UIGridLayoutGroup GridLayoutGroup;

    // 一键拒绝
    public Button RefuseAllBtn;
    public Text RefuseAllBtnName;
    public Button RefuseAllLockedBtn;
    public Text RefuseAllLockedBtnName;

    // 元素
    private Object mCellPrefab;
    /// <summary>
    /// Created at the end of OnStart; Update skips it while null.
    /// </summary>
    private ScrollOptimizer1 mScrollOptimizer;

    /// <summary>
    /// Sorted snapshot of applications; a cell's index is its position here.
    /// </summary>
    private List<GuildInfo.ApplicationInfo> mApplicationInfoList = new List<GuildInfo.ApplicationInfo>();

	protected override void OnStart()
	{
        RegisterProtocolEvent<guild.S_REMOVE_REQUEST>(OPCODE.GUILD_S_REMOVE_REQUEST, OnGuildRemoveApplication);
        RegisterProtocolEvent<guild.S_REMOVE_REQUEST_ALL>(OPCODE.GUILD_S_REMOVE_REQUEST_ALL, OnGuildRemoveApplicationAll);
        RegisterProtocolEvent<guild.S_ADD_REQUEST>(OPCODE.GUILD_S_ADD_REQUEST, OnGuildAddApplication);
        RegisterProtocolEvent<guild.S_REFUSE_REQUEST>(OPCODE.GUILD_S_REFUSE_REQUEST, OnGuildRefuseApplication);
        RegisterProtocolEvent<guild.S_REFUSE_REQUEST_ALL>(OPCODE.GUILD_S_REFUSE_REQUEST_ALL, OnGuildRefuseApplicationAll);
        RegisterProtocolEvent<guild.S_AGREE_REQUEST>(OPCODE.GUILD_S_AGREE_REQUEST, OnGuildAgreeApplication);

        RequestCountText.text = DbcManager.GetUIText(garravex.UIText.text_received_guild_apply);
        NoRequestText.text = DbcManager.GetUIText(garravex.UIText.text_no_guild_apply);
        RefuseAllBtnName.text = RefuseAllLockedBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_delete_all);
        
        RefuseAllBtn.onClick.AddListener(OnRefuseAllClick);
        // The empty-list text shows until the first ApplicationUpdate decides otherwise.
        NoRequestText.gameObject.SetActive(true);

        mCellPrefab = ResourceManager.Load("Prefab/City/Guild", "GuildRequestBar");

        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
        mScrollOptimizer.start = true;
    }

    /// <summary>
    /// Drives the scroll optimizer once per frame.
    /// </summary>
    void Update()
    {
        if (mScrollOptimizer != null)
        {
            mScrollOptimizer.Update();
        }
    }

    protected override void OnTableShow()
    {
        ApplicationUpdate();
    }

    void OnGuildRemoveApplication(guild.S_REMOVE_REQUEST msg)
    {
        ApplicationUpdate();
    }

    void OnGuildRemoveApplicationAll(guild.S_REMOVE_REQUEST_ALL msg)
    {
        ApplicationUpdate();
    }

    void OnGuildAddApplication(guild.S_ADD_REQUEST msg)
    {
        ApplicationUpdate();
    }

    /// <summary>
    /// OK shows nothing; the list change, if any, arrives through the remove-request handlers.
    /// </summary>
    void OnGuildRefuseApplication(guild.S_REFUSE_REQUEST msg)
    {
        switch (msg.error_code)
        {
            case guild.S_REFUSE_REQUEST.ERROR_CODE.OK:
                break;
            case guild.S_REFUSE_REQUEST.ERROR_CODE.NO_AUTHORITY:
                GameUI.Open(garravex.PanelId.alert, new object[] { DbcManager.GetUIText(garravex.UIText.alert_only_leader_or_vice_leader_can_handle_apply) });
                break;
            case guild.S_REFUSE_REQUEST.ERROR_CODE.SELF_NOT_IN_GUILD:
                GameUI.Open(garravex.PanelId.alert, new object[] { DbcManager.GetUIText(garravex.UIText.alert_not_in_guild) });
                break;
            default:
                GameUI.Open(garravex.PanelId.alert, new object[] { DbcManager.GetUIText(garravex.UIText.alert_unknow_error) });
                Debugger.LogError("拒绝入会失败，错误码：" + msg.error_code);
                break;
        }
    }

    void OnGuildRefuseApplicationAll(guild.S_REFUSE_REQUEST_ALL msg)
    {
        switch (msg.error_code)
        {
            case guild.S_REFUSE_REQUEST_ALL.ERROR_CODE.OK:
                break;
            case guild.S_REFUSE_REQUEST_ALL.ERROR_CODE.NO_AUTHORITY:
                GameUI.Open(garravex.PanelId.alert, new object[] { DbcManager.GetUIText(garravex.UIText.alert_only_leader_or_vice_leader_can_handle_apply) });
                break;
            case guild.S_REFUSE_REQUEST_ALL.ERROR_CODE.SELF_NOT_IN_GUILD:
                GameUI.Open(garravex.PanelId.alert, new object[] { DbcManager.GetUIText(garravex.UIText.alert_not_in_guild) });
                break;
            default:
                GameUI.Open(garravex.PanelId.alert, new object[] { DbcManager.GetUIText(garravex.UIText.alert_unknow_error) });
                Debugger.LogError("同意入会失败，错误码：" + msg.error_code);
                break;
        }
    }

    /// <summary>
    /// MEMBER_FULL has its own alert here; the other failures match the refuse handlers.
    /// </summary>
    void OnGuildAgreeApplication(guild.S_AGREE_REQUEST msg)
    {
        switch (msg.error_code)
        {
            case guild.S_AGREE_REQUEST.ERROR_CODE.OK:
                break;
            case guild.S_AGREE_REQUEST.ERROR_CODE.NO_AUTHORITY:
                GameUI.Open(garravex.PanelId.alert, new object[] { DbcManager.GetUIText(garravex.UIText.alert_only_leader_or_vice_leader_can_handle_apply) });
                break;
            case guild.S_AGREE_REQUEST.ERROR_CODE.SELF_NOT_IN_GUILD:
                GameUI.Open(garravex.PanelId.alert, new object[] { DbcManager.GetUIText(garravex.UIText.alert_not_in_guild) });
                break;
            case guild.S_AGREE_REQUEST.ERROR_CODE.MEMBER_FULL:
                GameUI.Open(garravex.PanelId.alert, new object[] { DbcManager.GetUIText(garravex.UIText.alert_guild_member_full) });
                break;
            default:
                GameUI.Open(garravex.PanelId.alert, new object[] { DbcManager.GetUIText(garravex.UIText.alert_unknow_error) });
                Debugger.LogError("同意入会失败，错误码：" + msg.error_code);
                break;
        }
    }

    #region 通用函数

    GameObject OnBuildCell(int index)
    {
        // Returning null past the last application stops the optimizer from building extra cells.
        return index < mApplicationInfoList.Count ? Instantiate(mCellPrefab) as GameObject : null;
    }

    void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < mApplicationInfoList.Count)
        {
            // Each cell is used as a GuildRequestBar and drawn with the application at its index.
            var bar = cell as GuildRequestBar;
            bar.Refresh(mApplicationInfoList[index]);
        }
    }

    /// <summary>
    /// The list is rebuilt and the optimizer's count set before cells refresh, then the header and
    /// buttons follow the count. With 3 applications the count reads "3", the empty text hides, the
    /// live refuse-all button shows and the locked one hides; with 0 it is the reverse.
    /// </summary>
    void ApplicationUpdate()
    {
        BuildApplicationInfoList();
        mScrollOptimizer.SetMaxCell(mApplicationInfoList.Count);
        mScrollOptimizer.UpdateCell();
        RequestCount.text = mApplicationInfoList.Count.ToString();
        if (mApplicationInfoList.Count > 0)
        {
            NoRequestText.gameObject.SetActive(false);
            RefuseAllBtn.gameObject.SetActive(true);
            RefuseAllLockedBtn.gameObject.SetActive(false);
        }
        else
        {
            NoRequestText.gameObject.SetActive(true);
            RefuseAllBtn.gameObject.SetActive(false);
            RefuseAllLockedBtn.gameObject.SetActive(true);
        }
    }

    void BuildApplicationInfoList()
    {
        // Clearing and refilling keeps the instance OnUpdateCell reads.
        mApplicationInfoList.Clear();

        foreach (var kpv in Data.PlayerDataMgr.User.GuildInfo.UserId2ApplicationInfo)
        {
            var info = kpv.Value;
            mApplicationInfoList.Add(info);
        }

        // Sorting is skipped for zero or one entries.
        if (mApplicationInfoList.Count > 1)
        {
            mApplicationInfoList.Sort(new ApprovalSortCompare());
        }
    }

    #endregion

    #region 操作

    void OnRefuseAllClick()
    {
        // The confirm panel is opened without arguments.
        GameUI.Open(garravex.PanelId.guild_refuse_all_confirm);
    }
    #endregion

    #region 排序逻辑

    // 申请的比较函数
    private class ApprovalSortCompare : System.Collections.Generic.IComparer<GuildInfo.ApplicationInfo>
    {
        /// <summary>
        /// Orders by arena score, highest first, then by level, highest first, then by Id, lowest
        /// first. For a (score 500, level 10, Id 7) and b (score 500, level 12, Id 3), scores tie,
        /// b's level is higher, so the result is 1 and b sorts first. The Id tiebreak gives
        /// distinct entries a fixed order even though List.Sort is unstable.
        /// </summary>
        public int Compare(GuildInfo.ApplicationInfo a, GuildInfo.ApplicationInfo b)
        {
            if (a.ArenaScore > b.ArenaScore)
            {
                return -1;
            }
            if (a.ArenaScore < b.ArenaScore)
            {
                return 1;
            }

            if (a.Level > b.Level)
            {
                return -1;
            }
            if (a.Level < b.Level)
            {
                return 1;
            }

            if (a.Id < b.Id)
            {
                return -1;
            }
            if (a.Id > b.Id)
            {
                return 1;
            }
            return 0;
        }
    }

    #endregion
}
