/*
 * A card screen tab that shows the runes engraved in a card's six slots, the rune type sets and
 * prefix sets those runes activate, and a bag browser that lists the player's runes filtered by
 * one rune type or one prefix. OnStart registers the server rune replies, the panel events and the
 * UI callbacks, and creates four scroll optimizers that Update drives every frame. Each reply
 * handler re-runs only the Refresh methods whose views that reply can change. Four selection
 * fields (engraved slot, bag type, bag prefix, bag rune id) are shared by all handlers, and every
 * Refresh method reads them to decide whether to run, what to show and which selection to clear.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using static Data;

public class TableCardRune : PanelTable
{
    public Text RunePrefixSetEffectText;
    /// <summary>
    /// Filled from index 0 by RefreshActivatedPrefixRuneSet for each activated prefix, and any
    /// unused entries are hidden; it needs at least as many entries as there are activated
    /// prefixes.
    /// </summary>
    public Text[] ActivatedRunePrefixSetNames;
    /// <summary>
    /// Same scheme as ActivatedRunePrefixSetNames, but for prefixes that are listed and not yet
    /// activated.
    /// </summary>
    public Text[] UnactivatedRunePrefixSetNames;

    [Space]
    public Text RuneSetEffectText;
    /// <summary>
    /// RefreshActivatedRuneSet fills these in order with the activated rune types, and refreshes
    /// every leftover entry with RUNE_NONE.
    /// </summary>
    public ActivatedRuneSetSlot[] ActivatedRuneSetList;

    [Space]
    public UIToggleGroup EngravedRuneSlotToggleGroup;
    /// <summary>
    /// BuildEngravedRuneSlots assigns RS_1 through RS_6 to these entries in order.
    /// RefreshEngravedRuneSlot then looks up each entry's SlotId in the card's rune map.
    /// </summary>
    public EngravedRuneSlot[] EngravedRuneSlotList;
    /// <summary>
    /// ResetEngraveAnim jumps each active animator to the end of its "activated_shine" state.
    /// </summary>
    public Animator[] EngraveShineAnimator;

    [Space]
    public GameObject RuneSetContainer;
    public Text RuneCount;
    public RectTransform RuneTypeSlotParent;
    public RectTransform RunePrefixSlotParent;
    public Toggle RunePrefixToggle;
    public Image NormalCheckmark;

    [Space]
    public GameObject RuneBagContainer;
    public Text RuneSetInstruction;
    public Text RuneSetEffectInstruction;
    public ScrollRect RuneTypeBagScroll;
    public UIGridLayoutGroup RuneTypeBagGridLayout;
    public UIToggleGroup RuneTypeBagToggleGroup;
    public ScrollRect RunePrefixBagScroll;
    public UIGridLayoutGroup RunePrefixBagGridLayout;
    public UIToggleGroup RunePrefixBagToggleGroup;
    public Button RuneBagCloseBtn;

    [Space]
    public EngravedRuneDetail EngravedRuneDetail;
    public BagRuneDetail BagRuneDetail;

    [Space]
    public Button RunePrefixHelpBtn;

    /// <summary>
    /// The detail panel whose rune-up button opened the rune_up panel. OnPanelOpen hides it and
    /// OnPanelClose shows it again.
    /// </summary>
    private GameObject mRuneDetailWillRuneUp;
    private RuneEngraveEffect mRuneEngraveEffect;
    /// <summary>
    /// RS_NONE means no engraved slot is selected, and RefreshEngravedRuneDetail keeps the detail
    /// hidden in that case.
    /// </summary>
    private commdef.RUNE_SLOT mSelectedEngravedRuneSlotId = commdef.RUNE_SLOT.RS_NONE;
    /// <summary>
    /// A value other than RUNE_NONE means the type bag is open for that type. RefreshRuneTypeSlot
    /// skips its work in that case, and RefreshRuneTypeBag only does work in that case.
    /// </summary>
    private commdef.RUNE_TYPE mSelectedRuneType = commdef.RUNE_TYPE.RUNE_NONE;
    /// <summary>
    /// Plays the same role as mSelectedRuneType, but for the prefix grid and the prefix bag.
    /// </summary>
    private commdef.RUNE_PREFIX mSelectedRunePrefix = commdef.RUNE_PREFIX.RP_NONE;
    /// <summary>
    /// 0 means no bag rune is selected. The bag toggle handlers only store ids above 0.
    /// </summary>
    private int mSelectedBagRuneId = 0;

    private Object mRuneTypeCellPrefab;
    private ScrollOptimizer2 mRuneTypeScrollOptimizer;
    private Object mRunePrefixCellPrefab;
    private ScrollOptimizer2 mRunePrefixScrollOptimizer;
    private Object mRuneBagCellPrefab;
    private ScrollOptimizer1 mRuneTypeBagScrollOptimizer;
    private ScrollOptimizer1 mRunePrefixBagScrollOptimizer;
    /// <summary>
    /// The runes in the open type bag, in display order, with null entries that pad the grid so it
    /// has full rows.
    /// </summary>
    private List<RuneInfo> mTypeBagRuneInfos = new List<RuneInfo>();
    private List<RuneInfo> mPrefixBagRuneInfos = new List<RuneInfo>();

    /// <summary>
    /// The optimizers and the engrave effect have no update loop of their own, so they advance only
    /// while this component runs Update.
    /// </summary>
    void Update()
    {
        if (mRuneTypeScrollOptimizer != null) { mRuneTypeScrollOptimizer.Update(); }
        if (mRunePrefixScrollOptimizer != null) { mRunePrefixScrollOptimizer.Update(); }
        if (mRuneTypeBagScrollOptimizer != null) { mRuneTypeBagScrollOptimizer.Update(); }
        if (mRunePrefixBagScrollOptimizer != null) { mRunePrefixBagScrollOptimizer.Update(); }
        if (mRuneEngraveEffect != null) { mRuneEngraveEffect.FrameProcess(); }
    }

    /// <summary>
    /// Clears the "new" marks for whichever bag filter is still open when the object is destroyed.
    /// </summary>
    protected override void OnDestroyed()
    {
        ClearRuneNewByType(mSelectedRuneType);
        ClearRuneNewByPrefix(mSelectedRunePrefix);
    }

    protected override void OnStart()
    {
        // Each handler runs only for its opcode. Sell is the only handler that does not check an
        // error code.
        RegisterProtocolEvent<pb.rune.S_ENGRAVE>(pb.OPCODE.RUNE_S_ENGRAVE, OnEngraveRune);
        RegisterProtocolEvent<pb.rune.S_REMOVE>(pb.OPCODE.RUNE_S_REMOVE, OnRemoveRune);
        RegisterProtocolEvent<pb.rune.S_SELL>(pb.OPCODE.RUNE_S_SELL, OnSellRune);
        RegisterProtocolEvent<pb.rune.S_CARD_POWER_UP>(pb.OPCODE.RUNE_S_CARD_POWER_UP, OnEngravedRuneUp);
        RegisterProtocolEvent<pb.rune.S_POWER_UP>(pb.OPCODE.RUNE_S_POWER_UP, OnBagRuneUp);
        RegisterProtocolEvent<pb.rune.S_CARD_TRANSFORM_PREFIX>(pb.OPCODE.RUNE_S_CARD_TRANSFORM_PREFIX, OnCardRunePrefixTransform);
        RegisterProtocolEvent<pb.rune.S_TRANSFORM_PREFIX>(pb.OPCODE.RUNE_S_TRANSFORM_PREFIX, OnBagRunePrefixTransform);

        RegisterGlobalEvent<garravex.PanelId>(GameEvent.PanelOpen, OnPanelOpen);
        RegisterGlobalEvent<garravex.PanelId>(GameEvent.PanelClose, OnPanelClose);

        RunePrefixSetEffectText.text = DbcManager.GetUIText(garravex.UIText.text_rune_prefix_effect);
        RuneSetEffectText.text = DbcManager.GetUIText(garravex.UIText.text_rune_set_effect);
        RunePrefixToggle.isOn = false;
        // Added once here, so later shows reuse this same listener. The toggle's state is kept
        // between shows.
        RunePrefixToggle.onValueChanged.AddListener(OnRuneViewChanged);
        RuneBagCloseBtn.onClick.AddListener(OnRuneBagCloseClick);
        RunePrefixHelpBtn.onClick.AddListener(OnRunePrefixHelpClick);

        // The detail panels report their rune-up and close clicks back through these callbacks, so
        // this table owns the selection state.
        EngravedRuneDetail.RuneUpCall = OnEngravedRuneUpClick;
        EngravedRuneDetail.CloseCall = OnCloseEngravedRuneDetailClick;
        BagRuneDetail.RuneUpCall = OnBagRuneUpClick;
        BagRuneDetail.CloseCall = OnCloseBagRuneDetailClick;

        mRuneEngraveEffect = new RuneEngraveEffect(this);

        // Runs before the optimizers are created. RefreshEngravedRuneSlot needs the SlotIds that
        // this step assigns.
        BuildEngravedRuneSlots();

        mRuneTypeCellPrefab = ResourceManager.Load("Prefab/City/Card", "CardRuneTypeSlot");
        mRuneTypeScrollOptimizer = new ScrollOptimizer2(
            RuneTypeSlotParent,
            OnBuildRuneTypeCell,
            OnUpdateRuneTypeCell,
            1);
        // Must match the index < 15 limit in OnBuildRuneTypeCell and OnUpdateRuneTypeCell. Cell i
        // shows RUNE_TYPE value i + 1.
        mRuneTypeScrollOptimizer.maxCell = 15;
        mRuneTypeScrollOptimizer.start = true;

        mRunePrefixCellPrefab = ResourceManager.Load("Prefab/City/Card", "CardRunePrefixSlot");
        mRunePrefixScrollOptimizer = new ScrollOptimizer2(
            RunePrefixSlotParent,
            OnBuildRunePrefixCell,
            OnUpdateRunePrefixCell,
            1);
        // Must match the index < 13 limit in the prefix cell callbacks. Cell i shows RUNE_PREFIX
        // value i + 1.
        mRunePrefixScrollOptimizer.maxCell = 13;
        mRunePrefixScrollOptimizer.start = true;

        mRuneBagCellPrefab = ResourceManager.Load("Prefab/City/Card", "RuneBagSlot");
        // The bag optimizers get no fixed maxCell here. RefreshRuneTypeBag and
        // RefreshRunePrefixBag set it from the padded list length each time they rebuild.
        mRuneTypeBagScrollOptimizer = new ScrollOptimizer1(
            RuneTypeBagGridLayout,
            OnBuildRuneTypeBagCell,
            OnUpdateRuneTypeBagCell);
        mRuneTypeBagScrollOptimizer.start = true;

        mRunePrefixBagScrollOptimizer = new ScrollOptimizer1(
            RunePrefixBagGridLayout,
            OnBuildRunePrefixBagCell,
            OnUpdateRunePrefixBagCell);
        mRunePrefixBagScrollOptimizer.start = true;
    }

    /// <summary>
    /// Resets every selection before refreshing, so that the guards in RefreshRuneTypeSlot and
    /// RefreshRunePrefixSlot let the grids update. The tab always reopens on the set view with no
    /// detail panel showing.
    /// </summary>
    protected override void OnTableShow()
    {
        mSelectedEngravedRuneSlotId = commdef.RUNE_SLOT.RS_NONE;
        mSelectedRuneType = commdef.RUNE_TYPE.RUNE_NONE;
        mSelectedRunePrefix = commdef.RUNE_PREFIX.RP_NONE;
        mSelectedBagRuneId = 0;

        RuneSetContainer.SetActive(true);
        RuneBagContainer.SetActive(false);

        if (RunePrefixToggle.isOn)
        {
            RuneTypeSlotParent.gameObject.SetActive(false);
            RunePrefixSlotParent.gameObject.SetActive(true);
            RefreshRunePrefixSlot();
        }
        else
        {
            RuneTypeSlotParent.gameObject.SetActive(true);
            RunePrefixSlotParent.gameObject.SetActive(false);
            RefreshRuneTypeSlot();
        }

        // Clears the engraved slot toggles left on from the last visit, matching the reset
        // mSelectedEngravedRuneSlotId.
        EngravedRuneSlotToggleGroup.SetAllTogglesOff();
        // Moves the shine and set animations to their last frame, so already-active slots look lit
        // without playing again.
        if (mRuneEngraveEffect != null) { ResetEngraveAnim(); }
        RefreshRuneCount();
        // Refreshes the card-side views (sets, prefixes, engraved slots and detail) from the
        // sheet's current card.
        OnTableDataChanged();
    }

    /// <summary>
    /// The selection fields are left as they are here. OnTableShow resets them on the next show.
    /// </summary>
    protected override void OnTableHide()
    {
        BagRuneDetail.gameObject.SetActive(false);
        EngravedRuneDetail.gameObject.SetActive(false);

        ClearRuneNewByType(mSelectedRuneType);
        ClearRuneNewByPrefix(mSelectedRunePrefix);

        if (mRuneEngraveEffect != null) { mRuneEngraveEffect.End(); }
    }

    /// <summary>
    /// If the sheet data is not a CardInfo, no view is changed.
    /// </summary>
    protected override void OnTableDataChanged()
    {
        CardInfo cardInfo = m_Sheet.data as CardInfo;
        if (cardInfo != null)
        {
            CardUpdate(cardInfo);
        }
    }

    /// <summary>
    /// Engraving moves a rune from the bag onto the card, so every card view and every bag view is
    /// refreshed. Any error other than OK shows the generic alert and changes nothing.
    /// </summary>
    private void OnEngraveRune(pb.rune.S_ENGRAVE msg)
    {
        pb.rune.S_ENGRAVE.ERROR_CODE err = msg.error_code;
        if (err != pb.rune.S_ENGRAVE.ERROR_CODE.OK)
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_unknow_error));
            Debugger.LogError("符文镶嵌失败，错误码：" + msg.error_code);
            return;
        }

        // Clearing the selection when the engraved slot is the selected one makes
        // RefreshEngravedRuneDetail hide the detail that was open for it.
        if (mSelectedEngravedRuneSlotId == msg.slot.slot)
        {
            mSelectedEngravedRuneSlotId = commdef.RUNE_SLOT.RS_NONE;
        }

        RefreshActivatedRuneSet();
        RefreshActivatedPrefixRuneSet();
        RefreshEngravedRuneSlot();
        RefreshEngravedRuneDetail();
        RefreshRuneCount();
        RefreshRuneTypeSlot();
        RefreshRunePrefixSlot();
        RefreshRuneTypeBag();
        RefreshRunePrefixBag();
        RefreshBagRuneDetail();

        // The effect starts only after all the views have been refreshed, and it is given the slot
        // the server reports.
        mRuneEngraveEffect.EngraveSlotId = msg.slot.slot;
        mRuneEngraveEffect.Start();
    }

    /// <summary>
    /// Removing a rune sends it back to the bag, so success refreshes the same views as engraving.
    /// Gold and full-bag errors get their own alerts, and every other code gets the generic alert
    /// plus a log entry.
    /// </summary>
    private void OnRemoveRune(pb.rune.S_REMOVE msg)
    {
        switch (msg.error_code)
        {
            case pb.rune.S_REMOVE.ERROR_CODE.OK:
                {
                    // On success the engraved selection is cleared whichever slot the rune was
                    // removed from, so the engraved detail closes.
                    mSelectedEngravedRuneSlotId = commdef.RUNE_SLOT.RS_NONE;

                    RefreshActivatedRuneSet();
                    RefreshActivatedPrefixRuneSet();
                    RefreshEngravedRuneSlot();
                    RefreshEngravedRuneDetail();
                    RefreshRuneCount();
                    RefreshRuneTypeSlot();
                    RefreshRunePrefixSlot();
                    RefreshRuneTypeBag();
                    RefreshRunePrefixBag();
                    RefreshBagRuneDetail();
                }
                break;
            case pb.rune.S_REMOVE.ERROR_CODE.NOT_ENOUGH_GOLD:
                {
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_gold_not_enough));
                }
                break;
            case pb.rune.S_REMOVE.ERROR_CODE.RUNE_BAG_FULL:
                {
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_rune_bag_full));
                }
                break;
            default:
                {
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_unknow_error));
                    Debugger.LogError("符文移除失败，错误码：" + msg.error_code);
                    return;
                }
        }
    }

    /// <summary>
    /// A sold rune only leaves the bag, so the card-side views are not refreshed. The message
    /// contents are not read.
    /// </summary>
    private void OnSellRune(pb.rune.S_SELL msg)
    {
        RefreshRuneCount();
        RefreshRuneTypeSlot();
        RefreshRunePrefixSlot();
        RefreshRuneTypeBag();
        RefreshRunePrefixBag();
        RefreshBagRuneDetail();
    }

    /// <summary>
    /// An engraved rune that is powered up changes only its slot and its detail. A failure returns
    /// without any alert.
    /// </summary>
    private void OnEngravedRuneUp(pb.rune.S_CARD_POWER_UP msg)
    {
        pb.rune.S_CARD_POWER_UP.ERROR_CODE err = msg.error_code;
        if (err != pb.rune.S_CARD_POWER_UP.ERROR_CODE.OK)
        {
            return;
        }

        RefreshEngravedRuneSlot();
        RefreshEngravedRuneDetail();
    }

    /// <summary>
    /// A bag rune that is powered up changes only the bag lists and the bag detail.
    /// </summary>
    private void OnBagRuneUp(pb.rune.S_POWER_UP msg)
    {
        pb.rune.S_POWER_UP.ERROR_CODE err = msg.error_code;
        if (err != pb.rune.S_POWER_UP.ERROR_CODE.OK)
        {
            return;
        }

        RefreshRuneTypeBag();
        RefreshRunePrefixBag();
        RefreshBagRuneDetail();
    }

    /// <summary>
    /// Changing an engraved rune's prefix can change which prefix sets are active, but it does not
    /// change the type sets.
    /// </summary>
    private void OnCardRunePrefixTransform(pb.rune.S_CARD_TRANSFORM_PREFIX msg)
    {
        pb.rune.S_CARD_TRANSFORM_PREFIX.ERROR_CODE err = msg.error_code;
        if (err != pb.rune.S_CARD_TRANSFORM_PREFIX.ERROR_CODE.OK)
        {
            return;
        }

        //重铸前缀
        RefreshActivatedPrefixRuneSet();
        RefreshEngravedRuneDetail();
    }

    private void OnBagRunePrefixTransform(pb.rune.S_TRANSFORM_PREFIX msg)
    {
        pb.rune.S_TRANSFORM_PREFIX.ERROR_CODE err = msg.error_code;
        if (err != pb.rune.S_TRANSFORM_PREFIX.ERROR_CODE.OK)
        {
            return;
        }

        //重铸前缀
        RefreshRunePrefixBag();
        RefreshBagRuneDetail();
    }

    /// <summary>
    /// Only the rune_up panel matters here. The detail remembered in OnEngravedRuneUpClick or
    /// OnBagRuneUpClick is hidden while that panel is open.
    /// </summary>
    private void OnPanelOpen(garravex.PanelId panelId)
    {
        if ( panelId == garravex.PanelId.rune_up)
        {
            mRuneDetailWillRuneUp.SetActive(false);
        }
    }

    private void OnPanelClose(garravex.PanelId panelId)
    {
        if (panelId == garravex.PanelId.rune_up)
        {
            mRuneDetailWillRuneUp.SetActive(true);
        }
    }

    private GameObject OnBuildRuneTypeCell(int index)
    {
        // Returning null at index 15 and beyond tells the optimizer there are no more cells to
        // build.
        return index < 15 ? Instantiate(mRuneTypeCellPrefab) as GameObject : null;
    }

    private void OnUpdateRuneTypeCell(int index, ScrollCell cell)
    {
        if (index < 15)
        {
            CardRuneTypeSlot runeSlot = cell as CardRuneTypeSlot;
            runeSlot.ClickCall = OnRuneTypeSlotClick;
            // Cell index 0 shows RUNE_TYPE value 1, and index 14 shows value 15.
            runeSlot.Refresh((commdef.RUNE_TYPE)(index + 1));
        }
    }

    private GameObject OnBuildRunePrefixCell(int index)
    {
        return index < 13 ? Instantiate(mRunePrefixCellPrefab) as GameObject : null;
    }

    private void OnUpdateRunePrefixCell(int index, ScrollCell cell)
    {
        if (index < 13)
        {
            CardRunePrefixSlot runeSlot = cell as CardRunePrefixSlot;
            runeSlot.ClickCall = OnRunePrefixSlotClick;
            runeSlot.Refresh((commdef.RUNE_PREFIX)(index + 1));
        }
    }

    private GameObject OnBuildRuneTypeBagCell(int index)
    {
        return index < mTypeBagRuneInfos.Count ? Instantiate(mRuneBagCellPrefab) as GameObject : null;
    }

    /// <summary>
    /// Cells are reused, so every call rebinds the cell to the rune at this index. Null padding
    /// entries are refreshed with null and stay unselected.
    /// </summary>
    private void OnUpdateRuneTypeBagCell(int index, ScrollCell cell)
    {
        if (index < mTypeBagRuneInfos.Count)
        {
            RuneBagSlot runeSlot = cell as RuneBagSlot;
            RuneInfo runeInfo = mTypeBagRuneInfos[index];
            // SlotId is numbered from 1 (index 0 gets SlotId 1).
            runeSlot.SlotId = index + 1;
            runeSlot.Refresh(runeInfo);
            // The old listeners are removed before isOn is restored. Otherwise setting the
            // selection back could call OnTypeBagSlotChanged and reopen the detail. The listener
            // is added back at the end.
            runeSlot.SlotToggle.onValueChanged.RemoveAllListeners();
            runeSlot.SlotToggle.group = RuneTypeBagToggleGroup;
            // Re-checks the toggle of the cell whose rune id matches mSelectedBagRuneId, so the
            // selection survives scrolling and rebuilds.
            runeSlot.SlotToggle.isOn = runeInfo != null && runeInfo.Id == mSelectedBagRuneId;
            runeSlot.SlotToggle.onValueChanged.AddListener(OnTypeBagSlotChanged);
        }
    }

    private GameObject OnBuildRunePrefixBagCell(int index)
    {
        return index < mPrefixBagRuneInfos.Count ? Instantiate(mRuneBagCellPrefab) as GameObject : null;
    }

    /// <summary>
    /// Works like OnUpdateRuneTypeBagCell, but reads mPrefixBagRuneInfos and uses the prefix toggle
    /// group and its handler.
    /// </summary>
    private void OnUpdateRunePrefixBagCell(int index, ScrollCell cell)
    {
        if (index < mPrefixBagRuneInfos.Count)
        {
            RuneBagSlot runeSlot = cell as RuneBagSlot;
            RuneInfo runeInfo = mPrefixBagRuneInfos[index];
            runeSlot.SlotId = index + 1;
            runeSlot.Refresh(runeInfo);
            runeSlot.SlotToggle.onValueChanged.RemoveAllListeners();
            runeSlot.SlotToggle.group = RunePrefixBagToggleGroup;
            runeSlot.SlotToggle.isOn = runeInfo != null && runeInfo.Id == mSelectedBagRuneId;
            runeSlot.SlotToggle.onValueChanged.AddListener(OnPrefixBagSlotChanged);
        }
    }

    /// <summary>
    /// Both detail panels get the card id before any refresh, so the detail refreshes below act on
    /// the current card. The bag views are not touched here.
    /// </summary>
    private void CardUpdate(CardInfo cardInfo)
    {
        EngravedRuneDetail.CardId = cardInfo.Id;
        BagRuneDetail.CardId = cardInfo.Id;

        RefreshActivatedRuneSet();
        RefreshActivatedPrefixRuneSet();
        RefreshEngravedRuneSlot();
        RefreshEngravedRuneDetail();
    }

    private void BuildEngravedRuneSlots()
    {
        int i = 0;
        // Incrementing the enum assumes RS_1 through RS_6 have consecutive values. If the list has
        // fewer than six entries, an error is logged and the remaining slot ids are not assigned.
        for (commdef.RUNE_SLOT slotId = commdef.RUNE_SLOT.RS_1; slotId <= commdef.RUNE_SLOT.RS_6; ++slotId)
        {
            if (i >= EngravedRuneSlotList.Length)
            {
                Debugger.LogError("TableCardRune::BuildEngravedRuneSlots:已镶嵌的符文格子长度不足：" + EngravedRuneSlotList.Length);
                break;
            }
            EngravedRuneSlotList[i].SlotId = slotId;
            // Each slot's toggle listener is added once, because this method is only called from
            // OnStart.
            EngravedRuneSlotList[i].SlotToggle.onValueChanged.AddListener(OnEngravedRuneSlotChanged);
            ++i;
        }
    }

    /// <summary>
    /// Builds the type bag list in two steps. First, BuildRuneInfos pads each slot group to whole
    /// rows. Then the list is padded with nulls until the grid fills the visible area.
    /// </summary>
    private void BuildRuneInfosByType(commdef.RUNE_TYPE runeType)
    {
        mTypeBagRuneInfos.Clear();

        Dictionary<commdef.RUNE_SLOT, List<RuneInfo>> slotId2RuneInfos = common.Logic.SortRune(runeType);
        int constraintCount = RuneTypeBagGridLayout.constraintCount;
        List<RuneInfo> runeInfos = BuildRuneInfos(slotId2RuneInfos, constraintCount);

        // 不满整行的，填null
        RectTransform contentParent = RuneTypeBagScroll.content.parent as RectTransform;
        // This is the number of rows that fit, taken from the viewport height plus 12 divided by
        // the row pitch. Example: height 588, cell height 100, spacing 8 gives ceil(600 / 108) = 6
        // rows.
        int notNullRuneInfoCount = Mathf.CeilToInt((contentParent.rect.height + 12f) 
            / (RuneTypeBagGridLayout.cellSize.y + RuneTypeBagGridLayout.spacing.y));
        // With 5 columns and 6 rows the target is 30 cells, so 17 runes get 13 nulls. If there are
        // already more entries than the target, the result is negative and the loop below adds
        // nothing.
        int fillNullRuneInfoCount = constraintCount * notNullRuneInfoCount - runeInfos.Count;
        for (int i = 0; i < fillNullRuneInfoCount; ++i)
        {
            runeInfos.Add(null);
        }

        mTypeBagRuneInfos.AddRange(runeInfos);
    }

    /// <summary>
    /// Same as BuildRuneInfosByType, but the runes come from SortRune for the prefix and the sizes
    /// come from the prefix bag's grid and scroll view.
    /// </summary>
    private void BuildRuneInfosByPrefix(commdef.RUNE_PREFIX runePrefix)
    {
        mPrefixBagRuneInfos.Clear();

        Dictionary<commdef.RUNE_SLOT, List<RuneInfo>> slotId2RuneInfos = common.Logic.SortRune(runePrefix);
        int constraintCount = RunePrefixBagGridLayout.constraintCount;
        List<RuneInfo> runeInfos = BuildRuneInfos(slotId2RuneInfos, constraintCount);

        // 不满整行的，填null
        RectTransform contentParent = RunePrefixBagScroll.content.parent as RectTransform;
        int notNullRuneInfoCount = Mathf.CeilToInt((contentParent.rect.height + 12f)
            / (RunePrefixBagGridLayout.cellSize.y + RunePrefixBagGridLayout.spacing.y));
        int fillNullRuneInfoCount = constraintCount * notNullRuneInfoCount - runeInfos.Count;
        for (int i = 0; i < fillNullRuneInfoCount; ++i)
        {
            runeInfos.Add(null);
        }

        mPrefixBagRuneInfos.AddRange(runeInfos);
    }

    /// <summary>
    /// Joins the per-slot groups in slot order RS_1 to RS_6. Each group is rounded up to a multiple
    /// of constraintCount, so every slot's runes start on a new grid row. constraintCount must be
    /// above zero because it is used as a modulus.
    /// </summary>
    private List<RuneInfo> BuildRuneInfos(Dictionary<commdef.RUNE_SLOT, List<RuneInfo>> slotId2RuneInfos, int constraintCount)
    {
        List<RuneInfo> runeInfos = new List<RuneInfo>();
        for (commdef.RUNE_SLOT slotId = commdef.RUNE_SLOT.RS_1; slotId <= commdef.RUNE_SLOT.RS_6; ++slotId)
        {
            List<RuneInfo> typeSortRuneInfos;
            // A slot with no entry in the dictionary adds nothing, not even a row of nulls.
            if (!slotId2RuneInfos.TryGetValue(slotId, out typeSortRuneInfos))
            {
                continue;
            }
            int notNullRuneInfoCount;
            // Despite its name, notNullRuneInfoCount is the group's total count after padding. A
            // group whose count is already a multiple of constraintCount, including an empty
            // group, is not padded.
            if (typeSortRuneInfos.Count % constraintCount == 0)
            {
                notNullRuneInfoCount = typeSortRuneInfos.Count;
            }
            else
            {
                // Example with 5 columns and 7 runes: 7 % 5 = 2, so the total is 5 - 2 + 7 = 10,
                // and 3 nulls are added.
                notNullRuneInfoCount = constraintCount - typeSortRuneInfos.Count % constraintCount + typeSortRuneInfos.Count;
            }

            // 不满整行的，填null
            for (int i = 0; i < notNullRuneInfoCount; ++i)
            {
                if (i >= typeSortRuneInfos.Count)
                {
                    runeInfos.Add(null);
                }
                else
                {
                    RuneInfo runeInfo = typeSortRuneInfos[i];
                    runeInfos.Add(runeInfo);
                }
            }
        }
        return runeInfos;
    }

    private void ResetEngraveAnim()
    {
        //镶嵌格子的高亮动画
        for (int i = 0; i < EngraveShineAnimator.Length; ++i)
        {
            if (EngraveShineAnimator[i].gameObject.activeSelf)
            {
                // Layer 0 at normalized time 1 jumps to the end of the clip. Inactive animators
                // are skipped.
                EngraveShineAnimator[i].Play("activated_shine", 0, 1.0f);
            }
        }

        //激活符文集合动画
        for (int i = 0; i < ActivatedRuneSetList.Length; ++i)
        {
            if (ActivatedRuneSetList[i].gameObject.activeSelf)
            {
                // A set entry without an Animator is skipped, so not every entry needs one.
                Animator animator = ActivatedRuneSetList[i].GetComponent<Animator>();
                if (null != animator)
                {
                    animator.Play("rune_activated", 0, 1.0f);
                }
            }
        }
    }

    /// <summary>
    /// Does nothing if there is no card. The activated types come from the card's engraved runes
    /// and fill the entries in list order.
    /// </summary>
    private void RefreshActivatedRuneSet()
    {
        CardInfo cardInfo = m_Sheet.data as CardInfo;
        if (cardInfo == null)
        {
            return;
        }

        List<commdef.RUNE_TYPE> activatedRuneType = common.Logic.GetActivatedRuneType(cardInfo.RuneSlotId2RuneInfo);
        for (int i = 0; i < ActivatedRuneSetList.Length; ++i)
        {
            ActivatedRuneSetList[i].Refresh(i < activatedRuneType.Count ? activatedRuneType[i] : commdef.RUNE_TYPE.RUNE_NONE);
        }
    }

    private void RefreshActivatedPrefixRuneSet()
    {
        CardInfo cardInfo = m_Sheet.data as CardInfo;
        if (cardInfo == null)
        {
            return;
        }

        // Each info is placed in the activated list or the unactivated list depending on
        // IsActivated. Each label is the localized prefix name followed by count over max count,
        // for example "(2/4)".
        List<ActivatedRunePrefixInfo> activatedRunePrefixInfos
            = common.Logic.GetActivatedRunePrefixInfo(cardInfo.RuneSlotId2RuneInfo);
        int activeTxtCount = 0;
        int unactiveTxtCount = 0;
        for (int i = 0; i < activatedRunePrefixInfos.Count; ++i)
        {
            garravex.RunePrefix runePrefix = DbcManager.GetRunePrefix(activatedRunePrefixInfos[i].PrefixType);
            if (activatedRunePrefixInfos[i].IsActivated)
            {
                ActivatedRunePrefixSetNames[activeTxtCount].gameObject.SetActive(true);
                ActivatedRunePrefixSetNames[activeTxtCount].text = DbcManager.GetGlobalText(runePrefix.name_lang_id)
                    + string.Format("({0}/{1})", activatedRunePrefixInfos[i].Count, activatedRunePrefixInfos[i].MaxCount);
                ++activeTxtCount;
            }
            else
            {
                UnactivatedRunePrefixSetNames[unactiveTxtCount].gameObject.SetActive(true);
                UnactivatedRunePrefixSetNames[unactiveTxtCount].text = DbcManager.GetGlobalText(runePrefix.name_lang_id)
                    + string.Format("({0}/{1})", activatedRunePrefixInfos[i].Count, activatedRunePrefixInfos[i].MaxCount);
                ++unactiveTxtCount;
            }
        }

        // Hides the entries left over from a previous refresh that had more activated prefixes.
        for (int i = activeTxtCount; i < ActivatedRunePrefixSetNames.Length; ++i)
        {
            ActivatedRunePrefixSetNames[i].gameObject.SetActive(false);
        }

        for (int i = unactiveTxtCount; i < UnactivatedRunePrefixSetNames.Length; ++i)
        {
            UnactivatedRunePrefixSetNames[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Every slot entry is redrawn from the card's rune map. A filled slot keeps its toggle on only
    /// while it is the selected slot. An empty slot shows RUNE_NONE in GENERAL quality and is
    /// always toggled off.
    /// </summary>
    private void RefreshEngravedRuneSlot()
    {
        CardInfo cardInfo = m_Sheet.data as CardInfo;
        if (cardInfo == null)
        {
            return;
        }

        for (int i = 0; i < EngravedRuneSlotList.Length; ++i)
        {
            RuneInfo runeInfo;
            if (cardInfo.RuneSlotId2RuneInfo.TryGetValue(EngravedRuneSlotList[i].SlotId, out runeInfo))
            {
                EngravedRuneSlotList[i].Refresh(runeInfo.Data.Type, runeInfo.Data.Quality);
                EngravedRuneSlotList[i].SlotToggle.isOn = mSelectedEngravedRuneSlotId == EngravedRuneSlotList[i].SlotId;
            }
            else
            {
                EngravedRuneSlotList[i].Refresh(commdef.RUNE_TYPE.RUNE_NONE, commdef.RUNE_QUALITY.GENERAL);
                EngravedRuneSlotList[i].SlotToggle.isOn = false;
            }
        }
    }

    private void RefreshRuneCount()
    {
        // Shows the total of all rune type buckets against the configured bag capacity, in the
        // form "count/limit".
        int runeCount = GetRuneCount();
        garravex.Config config = DbcManager.GetConfig();
        RuneCount.text = runeCount + "/" + config.rune_bag_capacity_limit;
    }

    /// <summary>
    /// The effect text comes from common.Logic. The instruction is the localized template with the
    /// rune's set_count filled into placeholder {0}.
    /// </summary>
    private void RefreshRuneSetInstructionByType(commdef.RUNE_TYPE runeType)
    {
        RuneSetEffectInstruction.text = common.Logic.GetRuneDesc(runeType);

        garravex.Rune runeDbc = DbcManager.GetRune(runeType);
        RuneSetInstruction.text = string.Format(DbcManager.GetGlobalText(runeDbc.instruction_lang_id), runeDbc.set_count);
    }

    private void RefreshRuneSetInstructionByPrefix(commdef.RUNE_PREFIX runePrefix)
    {
        RuneSetEffectInstruction.text = common.Logic.GetRunePrefixDesc(runePrefix);

        garravex.RunePrefix prefixDbc = DbcManager.GetRunePrefix(runePrefix);
        RuneSetInstruction.text = string.Format(DbcManager.GetGlobalText(prefixDbc.instruction_lang_id), prefixDbc.set_count);
    }

    /// <summary>
    /// While a type bag is open the grid is hidden, so this refresh is skipped. OnRuneBagCloseClick
    /// clears the type first and then calls this method again. This method checks only the type
    /// selection, not the prefix selection.
    /// </summary>
    private void RefreshRuneTypeSlot()
    {
        if (mSelectedRuneType != commdef.RUNE_TYPE.RUNE_NONE)
        {
            return;
        }

        mRuneTypeScrollOptimizer.UpdateCell();
    }

    private void RefreshRunePrefixSlot()
    {
        if (mSelectedRunePrefix != commdef.RUNE_PREFIX.RP_NONE)
        {
            return;
        }

        mRunePrefixScrollOptimizer.UpdateCell();
    }

    /// <summary>
    /// Runs only while a type bag is open. The list is rebuilt before SetMaxCell because the padded
    /// length depends on the current bag contents and the viewport size.
    /// </summary>
    private void RefreshRuneTypeBag()
    {
        if (mSelectedRuneType == commdef.RUNE_TYPE.RUNE_NONE)
        {
            return;
        }

        BuildRuneInfosByType(mSelectedRuneType);
        mRuneTypeBagScrollOptimizer.SetMaxCell(mTypeBagRuneInfos.Count);
        mRuneTypeBagScrollOptimizer.UpdateCell();
    }

    private void RefreshRunePrefixBag()
    {
        if (mSelectedRunePrefix == commdef.RUNE_PREFIX.RP_NONE)
        {
            return;
        }

        BuildRuneInfosByPrefix(mSelectedRunePrefix);
        mRunePrefixBagScrollOptimizer.SetMaxCell(mPrefixBagRuneInfos.Count);
        mRunePrefixBagScrollOptimizer.UpdateCell();
    }

    /// <summary>
    /// If the selected slot is now empty, for example after its rune was removed, the selection is
    /// cleared and the detail is hidden. With no card loaded, both the selection and the detail
    /// stay as they are.
    /// </summary>
    private void RefreshEngravedRuneDetail()
    {
        if (mSelectedEngravedRuneSlotId == commdef.RUNE_SLOT.RS_NONE)
        {
            EngravedRuneDetail.gameObject.SetActive(false);
        }
        else
        {
            CardInfo cardInfo = m_Sheet.data as CardInfo;
            if (cardInfo != null)
            {
                RuneInfo runeInfo;
                if (cardInfo.RuneSlotId2RuneInfo.TryGetValue(mSelectedEngravedRuneSlotId, out runeInfo))
                {
                    EngravedRuneDetail.Refresh(mSelectedEngravedRuneSlotId);
                }
                else
                {
                    mSelectedEngravedRuneSlotId = commdef.RUNE_SLOT.RS_NONE;
                    EngravedRuneDetail.gameObject.SetActive(false);
                }
            }
        }
    }

    private void RefreshBagRuneDetail()
    {
        // When no bag filter is open, any leftover bag selection is dropped as well as hidden.
        if (mSelectedRuneType == commdef.RUNE_TYPE.RUNE_NONE && mSelectedRunePrefix == commdef.RUNE_PREFIX.RP_NONE)
        {
            mSelectedBagRuneId = 0;
            BagRuneDetail.gameObject.SetActive(false);
        }
        else if (mSelectedBagRuneId == 0)
        {
            // A filter is open but no rune is picked, so there is nothing to show.
            BagRuneDetail.gameObject.SetActive(false);
        }
        else
        {
            Dictionary<int, RuneInfo> id2RuneInfo;
            // The lookup uses mSelectedRuneType for a type bag and every bucket for a prefix bag. If
            // the rune's id is not found, the detail closes and the selection resets.
            if (mSelectedRuneType != commdef.RUNE_TYPE.RUNE_NONE
                ? (!PlayerDataMgr.User.RuneType2RuneInfoList.TryGetValue(mSelectedRuneType, out id2RuneInfo)
                    || !id2RuneInfo.ContainsKey(mSelectedBagRuneId))
                : null == common.Logic.GetBagRune(mSelectedBagRuneId))
            {
                mSelectedBagRuneId = 0;
                BagRuneDetail.gameObject.SetActive(false);
            }
            else
            {
                // The rune still exists, so the detail is redrawn for it, for example after a
                // power-up or a prefix change.
                BagRuneDetail.Refresh(mSelectedBagRuneId);
            }
        }
    }

    private int GetRuneCount()
    {
        int runeCount = 0;
        // Sums the size of every type bucket in RuneType2RuneInfoList.
        foreach (KeyValuePair<commdef.RUNE_TYPE, Dictionary<int, RuneInfo>> keyValue in PlayerDataMgr.User.RuneType2RuneInfoList)
        {
            runeCount += keyValue.Value.Count;
        }
        return runeCount;
    }

    /// <summary>
    /// Removes the "new" mark from every rune id in the given type's bucket. It returns early when
    /// no filter is given, when there are no marks, or when the type has no bucket.
    /// </summary>
    private void ClearRuneNewByType(commdef.RUNE_TYPE runeType)
    {
        if (runeType == commdef.RUNE_TYPE.RUNE_NONE
            || PlayerDataMgr.User.RuneId2New.Count == 0)
        {
            return;
        }
        Dictionary<int, RuneInfo> id2RuneInfo;
        if (!PlayerDataMgr.User.RuneType2RuneInfoList.TryGetValue(runeType, out id2RuneInfo))
        {
            return;
        }
        foreach(KeyValuePair<int, RuneInfo> keyValue in id2RuneInfo)
        {
            if (PlayerDataMgr.User.RuneId2New.ContainsKey(keyValue.Key))
            {
                PlayerDataMgr.User.RuneId2New.Remove(keyValue.Key);
            }
        }
    }

    /// <summary>
    /// Prefixes do not have their own buckets, so every type bucket is scanned and only the runes
    /// whose Data.PrefixType matches are unmarked.
    /// </summary>
    private void ClearRuneNewByPrefix(commdef.RUNE_PREFIX runePrefix)
    {
        if (runePrefix == commdef.RUNE_PREFIX.RP_NONE
            || PlayerDataMgr.User.RuneId2New.Count == 0)
        {
            return;
        }

        foreach (KeyValuePair<commdef.RUNE_TYPE, Dictionary<int, RuneInfo>> typeKeyValue in PlayerDataMgr.User.RuneType2RuneInfoList)
        {
            foreach(KeyValuePair<int, RuneInfo> runeKeyValue in typeKeyValue.Value)
            {
                if (runePrefix == runeKeyValue.Value.Data.PrefixType && PlayerDataMgr.User.RuneId2New.ContainsKey(runeKeyValue.Key))
                {
                    PlayerDataMgr.User.RuneId2New.Remove(runeKeyValue.Key);
                }
            }
        }
    }

    /// <summary>
    /// Only the switch-on event is handled. Switching off does not clear the selection;
    /// OnCloseEngravedRuneDetailClick does that.
    /// </summary>
    private void OnEngravedRuneSlotChanged(bool value, object data)
    {
        if (value == false) { return; }

        // The toggle's data is cast to a slot id. BuildEngravedRuneSlots assigned these ids.
        mSelectedEngravedRuneSlotId = (commdef.RUNE_SLOT)data;
        EngravedRuneDetail.gameObject.SetActive(true);
        EngravedRuneDetail.Refresh(mSelectedEngravedRuneSlotId);
    }

    private void OnRuneViewChanged(bool value)
    {
        // The normal checkmark is shown only while the type view is active, which is when the
        // prefix toggle is off.
        NormalCheckmark.gameObject.SetActive(!value);
        if (value)
        {
            RuneTypeSlotParent.gameObject.SetActive(false);
            RunePrefixSlotParent.gameObject.SetActive(true);
            RefreshRunePrefixSlot();
        }
        else
        {
            RuneTypeSlotParent.gameObject.SetActive(true);
            RunePrefixSlotParent.gameObject.SetActive(false);
            RefreshRuneTypeSlot();
        }
    }

    /// <summary>
    /// Handles only the switch-on event, and only rune ids above 0. Selecting a rune also removes
    /// its "new" mark before the detail opens.
    /// </summary>
    private void OnTypeBagSlotChanged(bool value, object data)
    {
        if (value == false) { return; }

        int runeId = (int)data;
        if (runeId > 0)
        {
            mSelectedBagRuneId = runeId;
            if (PlayerDataMgr.User.RuneId2New.ContainsKey(runeId))
            {
                PlayerDataMgr.User.RuneId2New.Remove(runeId);
            }
            BagRuneDetail.gameObject.SetActive(true);
            BagRuneDetail.Refresh(runeId);
        }
    }

    /// <summary>
    /// Same as OnTypeBagSlotChanged, but connected to the prefix bag cells.
    /// </summary>
    private void OnPrefixBagSlotChanged(bool value, object data)
    {
        if (value == false) { return; }

        int runeId = (int)data;
        if (runeId > 0)
        {
            mSelectedBagRuneId = runeId;
            if (PlayerDataMgr.User.RuneId2New.ContainsKey(runeId))
            {
                PlayerDataMgr.User.RuneId2New.Remove(runeId);
            }
            BagRuneDetail.gameObject.SetActive(true);
            BagRuneDetail.Refresh(runeId);
        }
    }

    /// <summary>
    /// mSelectedRuneType must be set before RefreshRuneTypeBag, because that method returns early
    /// on RUNE_NONE. The bag selection is reset, so no cell starts selected.
    /// </summary>
    private void OnRuneTypeSlotClick(commdef.RUNE_TYPE runeType)
    {
        RuneSetContainer.SetActive(false);
        RuneBagContainer.SetActive(true);
        RuneTypeBagScroll.gameObject.SetActive(true);
        RunePrefixBagScroll.gameObject.SetActive(false);
        mSelectedRuneType = runeType;
        mSelectedBagRuneId = 0;
        RefreshRuneSetInstructionByType(runeType);
        RefreshRuneTypeBag();
        // A vertical normalized position of 1 scrolls to the top of the list.
        RuneTypeBagScroll.verticalNormalizedPosition = 1f;
    }

    /// <summary>
    /// Same order as OnRuneTypeSlotClick: the prefix is stored before RefreshRunePrefixBag, which
    /// returns early on RP_NONE.
    /// </summary>
    private void OnRunePrefixSlotClick(commdef.RUNE_PREFIX runePrefix)
    {
        RuneSetContainer.SetActive(false);
        RuneBagContainer.SetActive(true);
        RuneTypeBagScroll.gameObject.SetActive(false);
        RunePrefixBagScroll.gameObject.SetActive(true);
        mSelectedRunePrefix = runePrefix;
        mSelectedBagRuneId = 0;
        RefreshRuneSetInstructionByPrefix(runePrefix);
        RefreshRunePrefixBag();
        RunePrefixBagScroll.verticalNormalizedPosition = 1f;
    }

    /// <summary>
    /// The "new" marks are cleared while the selections still name the open filter. The selections
    /// are reset afterwards, so the grid refresh below passes its RUNE_NONE and RP_NONE guards.
    /// </summary>
    private void OnRuneBagCloseClick()
    {
        RuneSetContainer.SetActive(true);
        RuneBagContainer.SetActive(false);
        BagRuneDetail.gameObject.SetActive(false);
        ClearRuneNewByType(mSelectedRuneType);
        ClearRuneNewByPrefix(mSelectedRunePrefix);
        mSelectedRuneType = commdef.RUNE_TYPE.RUNE_NONE;
        mSelectedRunePrefix = commdef.RUNE_PREFIX.RP_NONE;
        mSelectedBagRuneId = 0;
        RefreshRuneCount();

        if (RunePrefixToggle.isOn)
        {
            RuneTypeSlotParent.gameObject.SetActive(false);
            RunePrefixSlotParent.gameObject.SetActive(true);
            RefreshRunePrefixSlot();
        }
        else
        {
            RuneTypeSlotParent.gameObject.SetActive(true);
            RunePrefixSlotParent.gameObject.SetActive(false);
            RefreshRuneTypeSlot();
        }
    }

    /// <summary>
    /// Remembers this detail so OnPanelOpen can hide it once the rune_up panel opens with the given
    /// rune info.
    /// </summary>
    private void OnEngravedRuneUpClick(MixedRuneInfo runeInfo)
    {
        mRuneDetailWillRuneUp = EngravedRuneDetail.gameObject;
        GameUI.Open(garravex.PanelId.rune_up, runeInfo);
    }

    /// <summary>
    /// Turning off the whole group clears the slot highlight to match the cleared selection.
    /// </summary>
    private void OnCloseEngravedRuneDetailClick()
    {
        mSelectedEngravedRuneSlotId = commdef.RUNE_SLOT.RS_NONE;
        EngravedRuneDetail.gameObject.SetActive(false);
        EngravedRuneSlotToggleGroup.SetAllTogglesOff();
    }

    /// <summary>
    /// Same as OnEngravedRuneUpClick, but for the bag detail.
    /// </summary>
    private void OnBagRuneUpClick(MixedRuneInfo runeInfo)
    {
        mRuneDetailWillRuneUp = BagRuneDetail.gameObject;
        GameUI.Open(garravex.PanelId.rune_up, runeInfo);
    }

    /// <summary>
    /// Resetting the id to 0 keeps OnUpdateRuneTypeBagCell from checking the closed rune's cell
    /// again. Toggles are turned off in RuneTypeBagToggleGroup.
    /// </summary>
    private void OnCloseBagRuneDetailClick()
    {
        mSelectedBagRuneId = 0;
        BagRuneDetail.gameObject.SetActive(false);
        RuneTypeBagToggleGroup.SetAllTogglesOff();
    }

    private void OnRunePrefixHelpClick()
    {
        GameUI.Open(garravex.PanelId.rune_prefix_help);
    }
}
