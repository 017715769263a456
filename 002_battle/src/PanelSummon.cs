/*
 * Runs the summon screen: it lists the summon modes the player can use, shows the cost of the
 * selected one, checks locally whether a summon can go ahead, then sends the request and hands
 * control to a chain of SummonProcedure stages that play the animation. BuildSummonList fills
 * mSummonInfoList, which the scroll optimizer draws as SummonBar cells. Selecting a bar stores its
 * SummonInfo in SummonSlot, and that is the selection every other method reads. Server user and
 * stone-list updates refresh the currency labels and the exclusive summon view, and Refresh
 * rebuilds the list and labels once a summon stage finishes.
 */
using commdef;
using garravex;
using pb;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PanelSummon : PanelNormal
{
    public GameObject MainContainer;
    public Text PanelName;
    public Text CardText;
    public Digital CardCountDigital;
    public Digital CardMaxCountDigital;
    public Text Diamond;
    public Text Gold;

    public SummonSlot SummonSlot;
    public Image SummonCostIcon;
    public Text SummonCost;

    public ExclusiveSummon ExclusiveSummon;
    public ScrollRect SummonScroll;
    public UIGridLayoutGroup GridLayoutGroup;
    public UIToggleGroup SummonBarGroup;

    [Space]
    public Button SummonBtn;
    public Text SummonBtnName;
    public Button SummonLockedBtn;
    public Text SummonLockedBtnName;
    [Space]
    public Animator SummonAnimator;
    public Button SkipBtn;

    [Space]
    public Button CloseBtn;

    /// <summary>
    /// Callers cannot tell an empty selection from a selection whose ScrollType is
    /// SCROLL_TYPE_NONE, which the cost and summon code treat as a card-piece summon.
    /// </summary>
    public SCROLL_TYPE SelectedScrollType { get { return SummonSlot.SummonInfo == null ? SCROLL_TYPE.SCROLL_TYPE_NONE : SummonSlot.SummonInfo.ScrollType; } }

    /// <summary>
    /// Entries shown as bars, rebuilt from player data by BuildSummonList; cell index i always
    /// renders entry i.
    /// </summary>
    List<SummonInfo> mSummonInfoList = new List<SummonInfo>();
    /// <summary>
    /// Bar prefab loaded in OnStart and cloned by OnBuildCell for each new cell.
    /// </summary>
    Object mCellPrefab;
    ScrollOptimizer1 mScrollOptimizer;
    /// <summary>
    /// Active animation stage, or null while the list is shown; only SwitchProcedure assigns it, so
    /// the old stage is ended before a new one starts.
    /// </summary>
    SummonProcedure mCurrentProcedure;

    /// <summary>
    /// Ticks the scroll optimizer and the current summon stage once per frame; the null checks
    /// cover frames before OnStart and times when no stage runs.
    /// </summary>
    void Update()
    {
        if (mScrollOptimizer != null)
        {
            mScrollOptimizer.Update();
        }
        if (mCurrentProcedure != null)
        {
            mCurrentProcedure.Update();
        }
    }

    protected override void OnStart()
    {
        // Registered first so server changes to currencies and the stone list keep the panel
        // current while it is open.
        RegisterProtocolEvent<user.S_UPDATE>(OPCODE.USER_S_UPDATE, OnUserUpdate);
        RegisterProtocolEvent<summon.S_STONE_LIST_UPDATE>(OPCODE.SUMMON_S_STONE_LIST_UPDATE, OnExclusiveSummonRefresh);

        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);

        MainContainer.SetActive(true);
        SummonAnimator.gameObject.SetActive(false);

        CardText.text = DbcManager.GetUIText(UIText.text_card);
        SummonLockedBtnName.text = SummonBtnName.text = DbcManager.GetUIText(UIText.btn_summon);
        SummonBtn.onClick.AddListener(OnSummonClick);
        SummonLockedBtn.onClick.AddListener(OnSummonLockedClick);

        CloseBtn.onClick.AddListener(OnCloseClick);

        // The slot starts empty, so RefreshSummonCost below shows the gold icon and a cost of 0.
        SummonSlot.Refresh(null);
        SummonSlot.ClickCall = OnSummonSlotClick;
        // The list has to be built before SetMaxCell below reads its count.
        BuildSummonList();
        RefreshSummonCost();

        mCellPrefab = ResourceManager.Load("Prefab/City/Summon", "SummonBar");
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
        mScrollOptimizer.SetMaxCell(mSummonInfoList.Count);
        mScrollOptimizer.start = true;

        // Passing null works because OnUserUpdate reads only player data and never the message.
        OnUserUpdate(null);

        CheckExclusiveSummonRefreshed();
    }

    protected override void OnDestroyed()
    {
        // Ends any running stage so it is not left running against a destroyed panel.
        SwitchProcedure(null);
    }

    /// <summary>
    /// Ignores msg and reads card count, bag capacity, diamonds and gold straight from player data;
    /// N0 adds group separators, e.g. 1234567 becomes 1,234,567 in an English culture.
    /// </summary>
    void OnUserUpdate(user.S_UPDATE msg)
    {
        CardCountDigital.Refresh("Prefab/Icon/Common", "count_digital", Data.PlayerDataMgr.User.CardId2BagCardInfo.Count);
        CardMaxCountDigital.Refresh("Prefab/Icon/Common", "count_digital", Data.PlayerDataMgr.User.BaseAttr.BagCapacity);

        Diamond.text = Data.PlayerDataMgr.User.BaseAttr.Diamond.ToString("N0");
        Gold.text = Data.PlayerDataMgr.User.BaseAttr.Gold.ToString("N0");
    }

    /// <summary>
    /// Rebuilds the exclusive summon view only when one of the three stone scroll types is
    /// selected; with nothing selected or another type it does nothing.
    /// </summary>
    void OnExclusiveSummonRefresh(summon.S_STONE_LIST_UPDATE msg)
    {
        if (SummonSlot.SummonInfo == null)
        {
            return;
        }
        var scrollType = SummonSlot.SummonInfo.ScrollType;
        if (scrollType == SCROLL_TYPE.SCROLL_STONE || scrollType == SCROLL_TYPE.SCROLL_STONE_LEGEND || scrollType == SCROLL_TYPE.SCROLL_STONE_BREAKTHROUGH)
        {
            ExclusiveSummon.Refresh(scrollType);
        }
    }

    /// <summary>
    /// Returns null for indexes past the list, so the optimizer gets no cell beyond the data.
    /// </summary>
    GameObject OnBuildCell(int index)
    {
        return index < mSummonInfoList.Count ? Object.Instantiate(mCellPrefab) as GameObject : null;
    }

    void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < mSummonInfoList.Count)
        {
            var cell2 = cell as SummonBar;
            cell2.Refresh(mSummonInfoList[index]);
            // Listeners are cleared before isOn is set, so the assignments below do not fire
            // OnSummonBarChanged and repeated binds of the same cell do not stack handlers.
            cell2.BarToggle.onValueChanged.RemoveAllListeners();
            // The trailing piece entry with template id 0 acts as a plain button that opens the
            // card-piece panel; it is taken out of the toggle group and kept off so it never
            // becomes the selection.
            if (mSummonInfoList[index].IsCardPiece && mSummonInfoList[index].CardPieceTemplateId == 0)
            {
                cell2.ClickCall = OnCardPieceBarClick;
                cell2.BarToggle.group = null;
                cell2.BarToggle.isOn = false;
            }
            else
            {
                cell2.ClickCall = null;
                cell2.BarToggle.group = SummonBarGroup;
                // A bar is on only when it matches the slot by both scroll type and piece template
                // id, the same test IsSelectedScrollValid uses.
                cell2.BarToggle.isOn = SummonSlot.SummonInfo != null &&
                    mSummonInfoList[index].ScrollType == SummonSlot.SummonInfo.ScrollType &&
                    SummonSlot.SummonInfo.CardPieceTemplateId == mSummonInfoList[index].CardPieceTemplateId;
                cell2.BarToggle.onValueChanged.AddListener(OnSummonBarChanged);
            }
        }
    }

    /// <summary>
    /// Shows the refreshed notice once for each new expiry time of the first stone summon entry,
    /// compared with the value kept in GamePrefs; with no entries it does nothing.
    /// </summary>
    void CheckExclusiveSummonRefreshed()
    {
        if (Data.PlayerDataMgr.User.StoneSummonList.Count == 0)
        {
            return;
        }
        var refreshedUtc = GamePrefs.GetExclusiveSummonRefreshedUtc();
        var newUtc = Data.PlayerDataMgr.User.StoneSummonList[0].ExpiredUtc;
        // Saved before the newbie check, so a refresh that happens during the guide is recorded as
        // seen and not shown later.
        GamePrefs.SaveExclusiveSummonRefreshedUtc(newUtc);

        //新手引导过程中不提示
        if (Data.PlayerDataMgr.User.Newbie.NewbieGroupId != 0)
        {
            return;
        }

        // Example: stored 1000 and new 2000 differ, so the notice opens; on the next visit both
        // are 2000 and nothing opens.
        if (refreshedUtc != newUtc)
        {
            // Confirming the notice runs OnGotoExclusiveSummonBarClick, which selects the stone
            // scroll.
            GameUI.Open(PanelId.exclusive_summon_refreshed, new Callback(OnGotoExclusiveSummonBarClick));
        }
    }

    /// <summary>
    /// Called by SummonProcedureEnd after a summon, when scroll counts, pieces and currencies may
    /// have changed.
    /// </summary>
    public void Refresh()
    {
        OnUserUpdate(null);
        SummonBarUpdate();
    }

    void SummonBarUpdate()
    {
        BuildSummonList();
        // Clears the selection when its entry is gone, e.g. the last scroll of a type was used so
        // BuildSummonList no longer adds it.
        if (!IsSelectedScrollValid(mSummonInfoList))
        {
            SummonSlot.Refresh(null);
        }

        mScrollOptimizer.SetMaxCell(mSummonInfoList.Count);
        // Rebinds visible cells so the toggles follow the new list and selection.
        mScrollOptimizer.UpdateCell();

        RefreshSummonCost();
    }

    /// <summary>
    /// Matches by scroll type and piece template id together, since piece entries differ only by
    /// template id; an empty selection is never valid.
    /// </summary>
    bool IsSelectedScrollValid(List<SummonInfo> list)
    {
        if (SummonSlot.SummonInfo == null)
        {
            return false;
        }
        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i].ScrollType == SummonSlot.SummonInfo.ScrollType && SummonSlot.SummonInfo.CardPieceTemplateId == list[i].CardPieceTemplateId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Sets the cost icon and number for the current selection and shows the exclusive summon view
    /// only for the three stone scroll types.
    /// </summary>
    void RefreshSummonCost()
    {
        if (SummonSlot.SummonInfo == null)
        {
            ExclusiveSummon.gameObject.SetActive(false);
            var gr = DbcManager.GetGameResource(GAME_RESOURCE_TYPE.GR_GOLD);
            SummonCostIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", gr.icon);
            SummonCost.text = "0";
            return;
        }
        var scrollType = SummonSlot.SummonInfo.ScrollType;
        if (scrollType == SCROLL_TYPE.SCROLL_STONE || scrollType == SCROLL_TYPE.SCROLL_STONE_LEGEND || scrollType == SCROLL_TYPE.SCROLL_STONE_BREAKTHROUGH)
        {
            ExclusiveSummon.gameObject.SetActive(true);
            ExclusiveSummon.Refresh(scrollType);
        }
        else
        {
            ExclusiveSummon.gameObject.SetActive(false);
        }
        switch (scrollType)
        {
            // Piece summon: the gold price comes from the summon piece row for the card's born
            // star, e.g. a 3-star card uses the row for 3.
            case SCROLL_TYPE.SCROLL_TYPE_NONE:
                var gr = DbcManager.GetGameResource(GAME_RESOURCE_TYPE.GR_GOLD);
                SummonCostIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", gr.icon);
                var card = DbcManager.GetCard(SummonSlot.SummonInfo.CardPieceTemplateId);
                var summonPiece = DbcManager.GetSummonPiece(card.born_star);
                SummonCost.text = summonPiece.gold_cost.ToString();
                break;
            // Shows need_count, the diamond amount that CanSummon compares with the player's
            // diamond balance.
            case SCROLL_TYPE.SCROLL_DIAMOND:
                var gr2 = DbcManager.GetGameResource(GAME_RESOURCE_TYPE.GR_DIAMOND);
                SummonCostIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", gr2.icon);
                var summon = DbcManager.GetSummon(SummonSlot.SummonInfo.ScrollType);
                SummonCost.text = summon.need_count.ToString();
                break;
            // Friend summon shows need_count from its summon row.
            case SCROLL_TYPE.SCROLL_FRIEND:
                var summon2 = DbcManager.GetSummon(SummonSlot.SummonInfo.ScrollType);
                SummonCost.text = summon2.need_count.ToString();
                break;
            case SCROLL_TYPE.SCROLL_PIECE_IFRIT:
                var gr3 = DbcManager.GetGameResource(GAME_RESOURCE_TYPE.GR_GOLD);
                SummonCostIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", gr3.icon);
                var summon3 = DbcManager.GetSummon(SummonSlot.SummonInfo.ScrollType);
                SummonCost.text = summon3.gold_cost.ToString();
                break;
            // Every other scroll type is priced in gold from its summon row's gold_cost, the same
            // way as IFRIT above.
            default:
                var gr4 = DbcManager.GetGameResource(GAME_RESOURCE_TYPE.GR_GOLD);
                SummonCostIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", gr4.icon);
                var summon4 = DbcManager.GetSummon(SummonSlot.SummonInfo.ScrollType);
                SummonCost.text = summon4.gold_cost.ToString();
                break;
        }
    }

    /// <summary>
    /// Rebuilds the list in display order: scroll entries in enum order, then completed card-piece
    /// entries by ascending template id, then the trailing piece entry.
    /// </summary>
    void BuildSummonList()
    {
        mSummonInfoList.Clear();

        //卷轴
        for (var scrollType = SCROLL_TYPE.SCROLL_BREAKTHROUGH; (int)scrollType < 18; ++scrollType)
        {
            switch (scrollType)
            {
                // Friend summon never gets a bar here.
                case SCROLL_TYPE.SCROLL_FRIEND:
                    break;
                // These types get a bar whatever the player holds.
                case SCROLL_TYPE.SCROLL_UNKNOWN:
                case SCROLL_TYPE.SCROLL_MYSTIC:
                case SCROLL_TYPE.SCROLL_DIAMOND:
                case SCROLL_TYPE.SCROLL_STONE_BREAKTHROUGH:
                case SCROLL_TYPE.SCROLL_STONE_LEGEND:
                case SCROLL_TYPE.SCROLL_STONE:
                    mSummonInfoList.Add(new SummonInfo { ScrollType = scrollType });
                    break;
                // IFRIT appears only when the held count reaches need_count, e.g. 9 of 10 hides it
                // and 10 shows it.
                case SCROLL_TYPE.SCROLL_PIECE_IFRIT:
                    int count;
                    if (Data.PlayerDataMgr.User.ScrollType2Count.TryGetValue(scrollType, out count))
                    {
                        var summon = DbcManager.GetSummon(scrollType);
                        if (count >= summon.need_count)
                        {
                            mSummonInfoList.Add(new SummonInfo { ScrollType = scrollType });
                        }
                    }
                    break;
                // Other scrolls appear when at least one is held; a missing key or a count of zero
                // hides them.
                default:
                    int count2;
                    if (Data.PlayerDataMgr.User.ScrollType2Count.TryGetValue(scrollType, out count2) && count2 > 0)
                    {
                        mSummonInfoList.Add(new SummonInfo { ScrollType = scrollType });
                    }
                    break;
            }
        }
        //碎片
        List<int> completedList = new List<int>();
        // A card counts as completed when its pieces reach count_need for its born star, which is
        // enough for one summon.
        foreach (var pieceInfo in Data.PlayerDataMgr.User.CardTemplateId2PieceCount)
        {
            var card = DbcManager.GetCard(pieceInfo.Key);
            var summonPiece = DbcManager.GetSummonPiece(card.born_star);
            if (pieceInfo.Value >= summonPiece.count_need)
            {
                completedList.Add(pieceInfo.Key);
            }
        }
        // Sorting puts completed pieces in template id order, whatever order the dictionary
        // enumerates in.
        if (completedList.Count > 1)
        {
            completedList.Sort();
        }
        foreach (var templateId in completedList)
        {
            mSummonInfoList.Add(new SummonInfo { IsCardPiece = true, CardPieceTemplateId = templateId });
        }
        // Entry with template id 0, added on every build, that OnUpdateCell turns into the button
        // opening the card-piece panel.
        mSummonInfoList.Add(new SummonInfo { IsCardPiece = true });
    }

    /// <summary>
    /// Checks in order: enough pieces or scrolls, bag space, player level, gold; the first failure
    /// opens its message and returns false, and goldCost holds the row's gold price once the first
    /// check passes.
    /// </summary>
    bool CanSummon(SummonInfo summonInfo, out int goldCost)
    {
        goldCost = 0;
        var userLevel = 0;

        if (summonInfo.ScrollType == SCROLL_TYPE.SCROLL_TYPE_NONE)
        {
            var card = DbcManager.GetCard(summonInfo.CardPieceTemplateId);
            var summonPiece = DbcManager.GetSummonPiece(card.born_star);
            int count;
            // A missing key leaves count at 0, so a card with no pieces fails the check.
            Data.PlayerDataMgr.User.CardTemplateId2PieceCount.TryGetValue(summonInfo.CardPieceTemplateId, out count);
            if (count < summonPiece.count_need)
            {
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_summon_piece_not_enough));
                return false;
            }
            goldCost = summonPiece.gold_cost;
        }
        else
        {
            int count;
            if (summonInfo.ScrollType == SCROLL_TYPE.SCROLL_DIAMOND)
            {
                // For diamond summons the count is the diamond balance, compared with need_count
                // like a scroll count.
                count = Data.PlayerDataMgr.User.BaseAttr.Diamond;
            }
            else
            {
                Data.PlayerDataMgr.User.ScrollType2Count.TryGetValue(summonInfo.ScrollType, out count);
            }
            var summon = DbcManager.GetSummon(summonInfo.ScrollType);
            if (count < summon.need_count)
            {
                GameUI.Open(PanelId.alert, DbcManager.GetGlobalText(summon.lack_desc_lang_id));
                return false;
            }
            goldCost = summon.gold_cost;

            // Only scroll summons set a level requirement; piece summons keep userLevel 0, which
            // any level passes.
            userLevel = summon.need_level;
        }

        // Example: 50 cards with capacity 50 is full; if capacity has already reached
        // card_bag_capacity_limit the player is told the bag is at its limit, otherwise the
        // expansion panel opens.
        if (Data.PlayerDataMgr.User.CardId2BagCardInfo.Count >= Data.PlayerDataMgr.User.BaseAttr.BagCapacity)
        {
            var configDbc = DbcManager.GetConfig();
            if (Data.PlayerDataMgr.User.BaseAttr.BagCapacity >= configDbc.card_bag_capacity_limit)
            {
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_card_bag_reach_limit));
            }
            else
            {
                GameUI.Open(PanelId.bag_full_expand);
            }
            return false;
        }

        if (Data.PlayerDataMgr.User.BaseAttr.Level < userLevel)
        {
            GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_summon_level_not_enough));
            return false;
        }

        if (Data.PlayerDataMgr.User.BaseAttr.Gold < goldCost)
        {
            GameUI.Open(PanelId.gold_deficiency);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Ends the current stage before starting the next; passing null ends it and leaves no stage
    /// running.
    /// </summary>
    public void SwitchProcedure(SummonProcedure procedure)
    {
        if (mCurrentProcedure != null)
        {
            mCurrentProcedure.End();
        }
        mCurrentProcedure = procedure;
        if (mCurrentProcedure != null)
        {
            mCurrentProcedure.Start();
        }
    }

    #region Listeners
    /// <summary>
    /// Selects the stone scroll, redraws the bars so its toggle turns on, and moves to position 0,
    /// the bottom of a vertical ScrollRect.
    /// </summary>
    void OnGotoExclusiveSummonBarClick()
    {
        SummonSlot.Refresh(new SummonInfo { ScrollType = SCROLL_TYPE.SCROLL_STONE });
        mScrollOptimizer.UpdateCell();
        RefreshSummonCost();

        SummonScroll.verticalNormalizedPosition = 0;
    }

    void OnCardPieceBarClick(SummonInfo summonInfo)
    {
        GameUI.Open(PanelId.card_piece);
    }

    /// <summary>
    /// A toggle switching off passes null and clears the slot; one switching on puts its entry in
    /// the slot.
    /// </summary>
    void OnSummonBarChanged(bool value, object data)
    {
        var summonInfo = value ? data as SummonInfo : null;
        SummonSlot.Refresh(summonInfo);
        RefreshSummonCost();
    }

    /// <summary>
    /// Redraws the bars and cost from whatever the slot now holds after it was clicked.
    /// </summary>
    void OnSummonSlotClick()
    {
        mScrollOptimizer.UpdateCell();
        RefreshSummonCost();
    }

    /// <summary>
    /// The request goes out only when CanSummon passes; the prepare stage then starts and waits for
    /// the server's reply.
    /// </summary>
    void OnSummonClick()
    {
        if (SummonSlot.SummonInfo == null)
        {
            GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_please_select_summon_mode));
            return;
        }

        int goldCost;
        var canSummon = CanSummon(SummonSlot.SummonInfo, out goldCost);

        var scrollType = SummonSlot.SummonInfo.ScrollType;
        // SCROLL_TYPE_NONE is the piece summon, sent with the card template id; every other type
        // sends its scroll type.
        if (scrollType == SCROLL_TYPE.SCROLL_TYPE_NONE)
        {
            if (canSummon)
            {
                Session.SendMessage(OPCODE.SUMMON_C_SUMMON_PIECE, new summon.C_SUMMON_PIECE { template_id = SummonSlot.SummonInfo.CardPieceTemplateId });
                SwitchProcedure(new SummonProcedurePrepare(this));

                //使用金币召唤的才播放，使用钻石，友情点的不能让玩家反感
                if (goldCost > 0)
                {
                    SeManager.Play(Data.PlayerDataMgr.Config.SeComSell);
                }
            }
        }
        else
        {
            if (canSummon)
            {
                Session.SendMessage(OPCODE.SUMMON_C_SUMMON_SCROLL, new summon.C_SUMMON_SCROLL { type = SummonSlot.SummonInfo.ScrollType });
                SwitchProcedure(new SummonProcedurePrepare(this));

                //使用金币召唤的才播放，使用钻石，友情点的不能让玩家反感
                if (goldCost > 0)
                {
                    SeManager.Play(Data.PlayerDataMgr.Config.SeComSell);
                }
            }
        }
    }

    void OnSummonLockedClick()
    {
    }

    void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
    #endregion
}
