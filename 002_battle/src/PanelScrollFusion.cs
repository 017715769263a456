/*
 * Runs the scroll-fusion screen: a scrolling list of material scroll types taken from the fusion
 * table, a material slot, a target slot, and a pair of fusion buttons that depend on owned count
 * and gold. Turning a bar on fills the material slot and fills the target slot from that
 * material's fusion row; clicking either slot empties the other one. RefreshScrollFusion decides
 * which fusion button is visible. The enabled button opens the confirm panel, whose OK starts a
 * chain of procedures on this panel. Update ticks both the list optimizer and the current
 * procedure, so a procedure only advances while this panel updates.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PanelScrollFusion : PanelNormal
{
    public Text PanelName;
    public Text Gold;

    [Space]
    public ScrollRect FusionScroll;
    public UIGridLayoutGroup GridLayoutGroup;
    public UIToggleGroup FusionBarGroup;

    [Space]
    public ScrollFusionMaterialSlot FusionMaterialSlot;
    public ScrollFusionTargetSlot FusionTargetSlot;

    [Space]
    public Animator FusionAnimator;
    public GameObject PanelMask;

    [Space]
    public Button FusionBtn;
    public Text FusionBtnName;
    public Button FusionLockedBtn;
    public Text FusionLockedBtnName;
    public Text FusionCost;
    
    [Space]
    public Button CloseBtn;

    /// <summary>
    /// Bar prefab, loaded once in OnStart and cloned by OnBuildCell for each list cell the
    /// optimizer builds.
    /// </summary>
    private Object mCellPrefab;
    /// <summary>
    /// Recycles list cells; it is created in OnStart, and Update skips it while it is still null.
    /// </summary>
    private ScrollOptimizer1 mScrollOptimizer;
    /// <summary>
    /// One entry per fusion table row, in table order; a list cell's index is its index here, and
    /// the count sets how many cells the list has.
    /// </summary>
    private List<commdef.SCROLL_TYPE> mMaterialScrollTypes = new List<commdef.SCROLL_TYPE>();
    
    /// <summary>
    /// The running fusion step; it is replaced only through SwitchProcedure, so the old step gets
    /// End before the new one gets Start.
    /// </summary>
    private ScrollFusionProcedure mCurrentProcedure;
    
    /// <summary>
    /// Ticks the list optimizer and the current procedure every frame; the animation step depends
    /// on this to notice when its time is up.
    /// </summary>
    private void Update()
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
        // Each user update pushed by the server redraws the gold label.
        RegisterProtocolEvent<pb.user.S_UPDATE>(pb.OPCODE.USER_S_UPDATE, OnUserUpdate);

        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);
        // Both fusion buttons share one caption, because only one of them is visible at a time.
        FusionLockedBtnName.text = FusionBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_fusion);

        FusionMaterialSlot.ClickCallback = OnFusionMaterialSlotClick;
        FusionTargetSlot.ClickCallback = OnFusionTargetSlotClick;

        FusionBtn.onClick.AddListener(OnFusionClick);
        FusionLockedBtn.onClick.AddListener(OnFusionLockedClick);
        CloseBtn.onClick.AddListener(OnCloseClick);

        // The mask is shown only while the fusion animation step runs.
        PanelMask.SetActive(false);

        // Must run before SetMaxCell below, which reads the count of this list.
        BuildMaterialScrollTypes();

        mCellPrefab = ResourceManager.Load("Prefab/City/ScrollFusion", "ScrollFusionBar");
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
        mScrollOptimizer.SetMaxCell(mMaterialScrollTypes.Count);
        mScrollOptimizer.start = true;

        // Called with null to fill the gold label at once; the handler never reads its argument.
        OnUserUpdate(null);
    }

    protected override void OnDestroyed()
    {
        // Ends any running procedure as the panel is destroyed.
        SwitchProcedure(null);
    }

    private void OnUserUpdate(pb.user.S_UPDATE msg)
    {
        // N0 adds group separators and no decimals, e.g. 1234567 shows as 1,234,567 in a culture
        // that uses commas.
        Gold.text = Data.PlayerDataMgr.User.BaseAttr.Gold.ToString("N0");
    }

    private GameObject OnBuildCell(int index)
    {
        // Indices at or past the list count get no cell.
        if (index < mMaterialScrollTypes.Count)
        {
            GameObject obj = Object.Instantiate(mCellPrefab) as GameObject;
            return obj;
        }
        return null;
    }

    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < mMaterialScrollTypes.Count)
        {
            ScrollFusionBar fusionBar = cell as ScrollFusionBar;

            fusionBar.Refresh(mMaterialScrollTypes[index]);

            // Listeners are cleared first, so a recycled cell never ends up with more than one
            // OnScrollBarChanged.
            fusionBar.BarToggle.onValueChanged.RemoveAllListeners();
            fusionBar.BarToggle.group = FusionBarGroup;
            // The NONE check keeps every bar unselected while the material slot is empty;
            // otherwise only the bar matching the material slot's type is on.
            fusionBar.BarToggle.isOn = fusionBar.ScrollType != commdef.SCROLL_TYPE.SCROLL_TYPE_NONE && fusionBar.ScrollType == FusionMaterialSlot.ScrollType;
            fusionBar.BarToggle.onValueChanged.AddListener(OnScrollBarChanged);
        }
    }

    /// <summary>
    /// Appends one material type per fusion row; it is called once from OnStart, and a second call
    /// would append duplicates.
    /// </summary>
    private void BuildMaterialScrollTypes()
    {
        for (int i = 0; i < DbcManager.ScrollFusion.Count; ++i)
        {
            mMaterialScrollTypes.Add(DbcManager.ScrollFusion[i].material_scroll);
        }
    }

    /// <summary>
    /// Shows the enabled button only when both slots are filled, at least material_cost of the
    /// material is owned and gold is at least gold_cost. Otherwise the locked button shows.
    /// Example: material_cost 5 with 4 owned gives the locked button even when there is enough
    /// gold.
    /// </summary>
    private void RefreshScrollFusion()
    {
        commdef.SCROLL_TYPE scrollType = FusionMaterialSlot.ScrollType;
        commdef.SCROLL_TYPE targetScrollType = FusionTargetSlot.ScrollType;

        if (scrollType == commdef.SCROLL_TYPE.SCROLL_TYPE_NONE || targetScrollType == commdef.SCROLL_TYPE.SCROLL_TYPE_NONE)
        {
            FusionBtn.gameObject.SetActive(false);
            FusionLockedBtn.gameObject.SetActive(true);

            // With no full selection the cost reads 0.
            FusionCost.text = "0";
        }
        else
        {
            garravex.ScrollFusion cfg = DbcManager.GetScrollFusion(scrollType);

            FusionCost.text = cfg.gold_cost.ToString();

            int ownCount = 0;
            // TryGetValue leaves 0 in ownCount when the player owns none of this type.
            Data.PlayerDataMgr.User.ScrollType2Count.TryGetValue(scrollType, out ownCount);
            int neededCount = cfg.material_cost;

            if (ownCount < neededCount || Data.PlayerDataMgr.User.BaseAttr.Gold < cfg.gold_cost)
            {
                FusionBtn.gameObject.SetActive(false);
                FusionLockedBtn.gameObject.SetActive(true);
            }
            else
            {
                FusionBtn.gameObject.SetActive(true);
                FusionLockedBtn.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Redraws both slots with their current types, then the visible bars, then the button state,
    /// so owned counts and gold shown are current, as needed after a fusion.
    /// </summary>
    public void Refresh()
    {
        commdef.SCROLL_TYPE scrollType = FusionMaterialSlot.ScrollType;
        commdef.SCROLL_TYPE targetScrollType = FusionTargetSlot.ScrollType;

        FusionMaterialSlot.Refresh(scrollType);
        FusionTargetSlot.Refresh(targetScrollType);

        mScrollOptimizer.UpdateCell();

        RefreshScrollFusion();
    }

    /// <summary>
    /// Ends the old procedure before starting the new one; null only ends the current one. A
    /// procedure's Start may call back in here, as the end step does to clear itself.
    /// </summary>
    public void SwitchProcedure(ScrollFusionProcedure procedure)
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

    /// <summary>
    /// data is the scroll type stored on the bar's toggle by ScrollFusionBar.Refresh. On fills the
    /// material slot and fills the target slot with that row's target_scroll; off empties both
    /// slots.
    /// </summary>
    private void OnScrollBarChanged(bool value, object data)
    {
        if (value)
        {
            commdef.SCROLL_TYPE scrollType = (commdef.SCROLL_TYPE)data;
            
            garravex.ScrollFusion cfg = DbcManager.GetScrollFusion(scrollType);

            FusionMaterialSlot.Refresh(scrollType);
            FusionTargetSlot.Refresh(cfg.target_scroll);
        }
        else
        {
            FusionMaterialSlot.Refresh(commdef.SCROLL_TYPE.SCROLL_TYPE_NONE);
            FusionTargetSlot.Refresh(commdef.SCROLL_TYPE.SCROLL_TYPE_NONE);
        }

        RefreshScrollFusion();
    }

    private void OnFusionMaterialSlotClick()
    {
        // Emptying the target alone is enough to lock fusion, because RefreshScrollFusion requires
        // both slots.
        FusionTargetSlot.Refresh(commdef.SCROLL_TYPE.SCROLL_TYPE_NONE);
        mScrollOptimizer.UpdateCell();
        RefreshScrollFusion();
    }

    private void OnFusionTargetSlotClick()
    {
        // Emptying the material slot also unselects every bar on the UpdateCell redraw, since bar
        // selection follows the material slot's type.
        FusionMaterialSlot.Refresh(commdef.SCROLL_TYPE.SCROLL_TYPE_NONE);
        mScrollOptimizer.UpdateCell();
        RefreshScrollFusion();
    }

    /// <summary>
    /// Checks everything again at click time. An empty slot empties both slots; too few materials
    /// or too little gold returns with no message.
    /// </summary>
    private void OnFusionClick()
    {
        commdef.SCROLL_TYPE scrollType = FusionMaterialSlot.ScrollType;
        commdef.SCROLL_TYPE targetScrollType = FusionTargetSlot.ScrollType;

        if (scrollType == commdef.SCROLL_TYPE.SCROLL_TYPE_NONE || targetScrollType == commdef.SCROLL_TYPE.SCROLL_TYPE_NONE)
        {
            FusionMaterialSlot.Refresh(commdef.SCROLL_TYPE.SCROLL_TYPE_NONE);
            FusionTargetSlot.Refresh(commdef.SCROLL_TYPE.SCROLL_TYPE_NONE);
        }
        else
        {
            int ownCount = 0;
            Data.PlayerDataMgr.User.ScrollType2Count.TryGetValue(scrollType, out ownCount);
            garravex.ScrollFusion cfg = DbcManager.GetScrollFusion(scrollType);
            int neededCount = cfg.material_cost;

            if (ownCount < neededCount)
            {
                return;
            }

            if (Data.PlayerDataMgr.User.BaseAttr.Gold < cfg.gold_cost)
            {
                return;
            }

            // The confirm panel receives this panel and the target type, and its OK starts the
            // fusion procedures here.
            GameUI.Open(garravex.PanelId.scroll_fusion_confirm, this, targetScrollType);
        }
    }

    /// <summary>
    /// Explains why fusion is locked, testing in order for no selection, too few materials, then
    /// too little gold; only the first failing reason is shown.
    /// </summary>
    private void OnFusionLockedClick()
    {
        commdef.SCROLL_TYPE scrollType = FusionMaterialSlot.ScrollType;
        commdef.SCROLL_TYPE targetScrollType = FusionTargetSlot.ScrollType;

        if (scrollType == commdef.SCROLL_TYPE.SCROLL_TYPE_NONE || targetScrollType == commdef.SCROLL_TYPE.SCROLL_TYPE_NONE)
        {
            GameUI.Open(garravex.PanelId.alert,DbcManager.GetUIText(garravex.UIText.alert_select_material_please));
            return;
        }

        int ownCount = 0;
        Data.PlayerDataMgr.User.ScrollType2Count.TryGetValue(scrollType, out ownCount);
        garravex.ScrollFusion cfg = DbcManager.GetScrollFusion(scrollType);
        int neededCount = cfg.material_cost;

        if (ownCount < neededCount)
        {
            GameUI.Open(garravex.PanelId.alert,DbcManager.GetUIText(garravex.UIText.alert_material_not_enough));
            return;
        }

        if (Data.PlayerDataMgr.User.BaseAttr.Gold < cfg.gold_cost)
        {
            GameUI.Open(garravex.PanelId.gold_deficiency);
            return;
        }
    }

    private void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
