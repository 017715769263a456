/*
 * Displays the tower stages for one difficulty as a vertically scrolled column of rows, each row
 * holding up to ten stages. The panel also shows a difficulty dropdown, a reset countdown and a
 * loot-info button. The saved difficulty in GamePrefs drives the setup in a fixed order.
 * SetCurrentDbcTowerBattle filters the stage table into mCurrentDbcTowerBattle, SetCurrentGroup
 * picks the row matching the player's progress, and SetScrollPosition moves the content to that
 * row, each step reading the result of the one before. ScrollOptimizer1 builds and fills rows
 * through OnBuildCell and OnUpdateCell. Swipes from TowerDragger animate one row at a time through
 * MoveLocation, which Update advances each frame.
 */
using static Data;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using garravex;
using pb;
using commdef;
using common;

public class PanelTower : PanelPopupLarge
{
    /// 界面名
    public Text PanelName;

    /// 重置时间
    public Text RefreshTime;

    /// 滑动检测
    public TowerDragger Dragger;

    /// 表格布局
    public UIGridLayoutGroup GridLayoutGroup;

    /// 奖励信息按钮
    public Button LootInfoBtn;

    /// 奖励信息按钮文字
    public Text LootInfoBtnName;

    /// 难度下拉菜单
    public UIDropdown DifficultyDropdown;

    /// 关闭
    public Button CloseBtn;

    /// 级高度
    public float CellSize;

    /// 级间距
    public float CellSpacing;

    /// 每组关卡数
    private const int StageCountPerGroup = 10;

    /// 当前难度相当的Dbc
    private List<TowerBattle> mCurrentDbcTowerBattle = new List<TowerBattle>();

    /// 难度列表
    private List<TOWER_DIFFICULTY> mDifficultyList = new List<TOWER_DIFFICULTY>();

    /// 预制体
    private Object mCellPrefab = null;

    /// 性能优化对象
    private ScrollOptimizer1 mScrollOptimizer = null;

    /// 当前组号
    private int mCurrentGroupIndex = 0;

    /// 移动对象
    private MoveLocation mMove = null;

    // 每帧刷新
    void Update()
    {
        // The optimizer exists only after OnStart and the move only after an accepted swipe, so
        // Update does nothing until they are set.
        if (null != mScrollOptimizer)
        {
            mScrollOptimizer.Update();
        }
        if (null != mMove)
        {
            mMove.FrameProcess();
            // Clearing mMove when the animation finishes is what lets OnDragCallback accept the
            // next swipe; while it is set, swipes are dropped.
            if (mMove.IsCompleted)
            {
                mMove = null;
            }
        }
    }

    protected override void OnPreStart()
    {
        // 界面名
        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);
        // 详细奖励部分
        LootInfoBtnName.text = DbcManager.GetUIText(UIText.btn_loot_info);

        // 加载下拉菜单
        TOWER_DIFFICULTY savedDifficulty = GamePrefs.GetTowerDifficulty();
        // Any stored value at or below zero, or at or above TD_MAX, is replaced by TD_NORMAL and
        // written back, so OnStart, which reads the prefs again, gets the same corrected value.
        if (savedDifficulty <= 0 || savedDifficulty >= TOWER_DIFFICULTY.TD_MAX)
        {
            savedDifficulty = TOWER_DIFFICULTY.TD_NORMAL;
            GamePrefs.SaveTowerDifficulty(savedDifficulty);
        }
        SetDifficultyDropdown(savedDifficulty);
    }

    protected override void OnStart()
    {
        // 重置
        RegisterProtocolEvent<tower.S_RESET>(OPCODE.TOWER_S_RESET, OnStageReset);

        // 注册控件事件
        DifficultyDropdown.onValueChanged.AddListener(OnDifficultyChanged);
        DifficultyDropdown.onItemLocked.AddListener(OnDifficultyLocked);
        LootInfoBtn.onClick.AddListener(OnLootInfoClick);
        CloseBtn.onClick.AddListener(OnCloseClick);

        // The order of the next calls matters: the row index is clamped against the group count of
        // the freshly filtered list, and the scroll offset is computed from that index.
        Dragger.DragCallback = OnDragCallback;
        TOWER_DIFFICULTY savedDifficulty = GamePrefs.GetTowerDifficulty();
        SetCurrentDbcTowerBattle(savedDifficulty);
        SetCurrentGroup(savedDifficulty);
        SetScrollPosition();

        // 加载预制体
        mCellPrefab = ResourceManager.Load("Prefab/City/Tower", "TowerStageBar");

        // 加载优化器
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
        // The optimizer must exist before OnStageReset runs, because StageUpdate calls into it.
        mScrollOptimizer.start = true;

        // Called directly with null to fill the countdown text and size the row list on first
        // show; the handler never reads its message, so null is accepted.
        OnStageReset(null);
    }

    /// <summary>
    /// 关卡重置
    /// </summary>
    /// <param name="msg"></param>
    private void OnStageReset(tower.S_RESET msg)
    {
        // The same handler runs for each TOWER_S_RESET protocol message. It recomputes the
        // countdown from the current UTC time and the stored reset time, then refreshes the rows.
        RefreshTime.text = common.Logic.GetExpiredTime(PlayerDataMgr.GetUtcNow(), PlayerDataMgr.User.TowerInfo.ResetUtc);
        StageUpdate();
    }

    /// <summary>
    /// 建立单元
    /// </summary>
    /// <param name="index">List索引</param>
    /// <returns>GameObject</returns>
    private GameObject OnBuildCell(int index)
    {
        // A row is one group of up to ten stages; indices at or past the group count get null
        // instead of a new row instance.
        int groupCount = GetGroupCount(mCurrentDbcTowerBattle.Count);
        if (index >= groupCount)
        {
            return null;
        }
        return Instantiate(mCellPrefab) as GameObject;
    }

    /// <summary>
    /// 刷新单元
    /// </summary>
    /// <param name="index">索引号</param>
    private void OnUpdateCell(int index, ScrollCell cell)
    {
        int groupCount = GetGroupCount(mCurrentDbcTowerBattle.Count);
        if (index >= groupCount)
        {
            return;
        }
        // GetRange takes up to ten stages from index*10; a last group with fewer than ten stages
        // takes only the stages that remain.
        int start = index * StageCountPerGroup;
        List<TowerBattle> range = (mCurrentDbcTowerBattle.GetRange(start, Mathf.Min(StageCountPerGroup, mCurrentDbcTowerBattle.Count - start)));

        // The cast relies on the prefab's cell component being a TowerStageBar.
        TowerStageBar s = cell as TowerStageBar;
        s.Refresh(range);
    }

    /// <summary>
    /// 设置当前组号
    /// </summary>
    private void SetCurrentGroup(TOWER_DIFFICULTY difficulty)
    {
        // Integer division maps progress to a row: progress 23 gives row 2, and progress 9 gives
        // row 0.
        TowerInfo.TowerProgress progress;
        PlayerDataMgr.User.TowerInfo.Difficulty2Progress.TryGetValue(difficulty, out progress);
        // 开始时默认为当前打到关号的组号
        mCurrentGroupIndex = progress.Progress / StageCountPerGroup;
        int groupCount = GetGroupCount(mCurrentDbcTowerBattle.Count);
        // Clamps to the last row when progress points past the table. For example, progress 100
        // with 95 stages gives row 10 against a group count of 10, so row 9 is used.
        if (mCurrentGroupIndex >= groupCount)
        {
            mCurrentGroupIndex = groupCount - 1;
        }
    }

    /// <summary>
    /// 设置当前滚动条位置
    /// </summary>
    private void SetScrollPosition()
    {
        // 计算Y坐标
        int groupCount = GetGroupCount(mCurrentDbcTowerBattle.Count);
        // The Y position counts rows from the opposite end. With 5 groups, row 1 gives offset 3
        // and y = 3 × (CellSize + CellSpacing), while row 4 gives y = 0.
        int offset = groupCount - mCurrentGroupIndex - 1;
        Vector2 position = GridLayoutGroup.content.anchoredPosition;
        position.y = offset * (CellSize + CellSpacing);
        GridLayoutGroup.content.anchoredPosition = position;
    }

    /// <summary>
    /// 刷新关卡
    /// </summary>
    private void StageUpdate()
    {
        int groupCount = GetGroupCount(mCurrentDbcTowerBattle.Count);
        // Resizing the optimizer before UpdateCell lets a difficulty with a different stage count
        // show the matching number of rows.
        mScrollOptimizer.SetMaxCell(groupCount);
        mScrollOptimizer.UpdateCell();
    }

    /// <summary>
    /// 获取组数
    /// </summary>
    /// <param name="stageCount">关卡数</param>
    /// <returns>组数</returns>
    private int GetGroupCount(int stageCount)
    {
        // Ceiling division: 20 stages give 2 groups, 23 give 3, and 0 give 0.
        if (stageCount % StageCountPerGroup == 0)
        {
            return stageCount / StageCountPerGroup;
        }
        else
        {
            return stageCount / StageCountPerGroup + 1;
        }
    }

    /// <summary>
    /// 设置当前显示的Dbc列表
    /// </summary>
    private void SetCurrentDbcTowerBattle(TOWER_DIFFICULTY currentDifficulty)
    {
        // 先清空
        mCurrentDbcTowerBattle.Clear();

        // 倒序添加进来
        for (int i = DbcManager.TowerBattle.Length - 1; i >= 0; i--)
        {
            // The loop walks the table from its last entry to its first, so the list holds
            // matching stages in reverse table order and group 0 starts with the last matching
            // entry. Null entries and other difficulties are skipped.
            TowerBattle dbc = DbcManager.TowerBattle[i];
            if (null == dbc)
            {
                continue;
            }
            if (currentDifficulty != dbc.difficulty)
            {
                continue;
            }
            mCurrentDbcTowerBattle.Add(dbc);
        }
    }

    /// <summary>
    /// 设置难度下拉框
    /// </summary>
    /// <param name="savedDifficulty"></param>
    private void SetDifficultyDropdown(TOWER_DIFFICULTY savedDifficulty)
    {
        // 重设处理
        mDifficultyList.Clear();
        // mDifficultyList and the dropdown options are rebuilt together, so option index i maps to
        // mDifficultyList[i]; OnDifficultyChanged relies on this.
        DifficultyDropdown.options.Clear();
        int i = 0;
        int savedIndex = 0;

        // 添加
        for (TOWER_DIFFICULTY difficulty = TOWER_DIFFICULTY.TD_NORMAL; difficulty < TOWER_DIFFICULTY.TD_MAX; ++difficulty)
        {
            mDifficultyList.Add(difficulty);
            DifficultyDropdown.options.Add(
                new UIDropdown.OptionData()
                {
                    checkImage = GetDifficultyNormalSprite(difficulty),
                    uncheckImage = GetDifficultySelectedSprite(difficulty),
                    lockedImage = GetDifficultyNormalSprite(difficulty),
                    text = common.Logic.GetTowerDifficultyName(difficulty)
                }
                );
            // If the saved difficulty is not in the loop's range, savedIndex stays 0, which
            // selects TD_NORMAL.
            if (savedDifficulty == difficulty)
            {
                savedIndex = i;
            }
            i++;
        }
        DifficultyDropdown.value = savedIndex;
        DifficultyDropdown.RefreshShownValue();
    }

    private Sprite GetDifficultyNormalSprite(TOWER_DIFFICULTY difficulty)
    {
        // Only TD_NORMAL and TD_HARD have sprites here and in GetDifficultySelectedSprite; any
        // other difficulty gets null option images.
        switch (difficulty)
        {
            case TOWER_DIFFICULTY.TD_NORMAL:
                return Logic.LoadSprite("Prefab/Icon/Common", "normal_text_normal");
            case TOWER_DIFFICULTY.TD_HARD:
                return Logic.LoadSprite("Prefab/Icon/Common", "hard_text_normal");
            default:
                break;
        }
        return null;
    }

    private Sprite GetDifficultySelectedSprite(TOWER_DIFFICULTY difficulty)
    {
        switch (difficulty)
        {
            case TOWER_DIFFICULTY.TD_NORMAL:
                return Logic.LoadSprite("Prefab/Icon/Common", "normal_text_selected");
            case TOWER_DIFFICULTY.TD_HARD:
                return Logic.LoadSprite("Prefab/Icon/Common", "hard_text_selected");
            default:
                break;
        }
        return null;
    }

    /// <summary>
    /// 难度上划分改变
    /// </summary>
    /// <param name="val"></param>
    private void OnDifficultyChanged(int val)
    {
        TOWER_DIFFICULTY difficult = mDifficultyList[val];
        // Reselecting the difficulty that is already saved returns early, so the rows and scroll
        // position are not reset.
        if (difficult == GamePrefs.GetTowerDifficulty())
        {
            return;
        }
        // Runs the same sequence as OnStart, then calls StageUpdate, because the optimizer already
        // exists and must be resized to the new group count.
        GamePrefs.SaveTowerDifficulty(difficult);
        SetCurrentDbcTowerBattle(difficult);
        SetCurrentGroup(difficult);
        SetScrollPosition();
        StageUpdate();
    }

    /// <summary>
    /// 难度上划被锁定时
    /// </summary>
    /// <param name="val"></param>
    private void OnDifficultyLocked(int val)
    {
        GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_please_clear_previous_difficulty));
    }

    /// <summary>
    /// 滑动动作回调
    /// </summary>
    private void OnDragCallback(TowerDragger.Direction dir)
    {
        // A swipe during an animation is dropped, which keeps mCurrentGroupIndex in step with the
        // content position.
        if (null != mMove)
        {
            return;
        }
        switch (dir)
        {
            //向上滑动
            case TowerDragger.Direction.top:
                {
                    // An upward swipe goes to the previous row and raises the content by one row
                    // pitch (CellSize + CellSpacing). At row 0 it does nothing.
                    if (mCurrentGroupIndex > 0)
                    {
                        mCurrentGroupIndex--;
                        // The target is the current local position plus or minus one pitch, not a
                        // position recomputed from the row index.
                        mMove = new MoveLocation(GridLayoutGroup.content);
                        mMove.LocalFrom = GridLayoutGroup.content.localPosition;
                        Vector2 pos;
                        pos.x = GridLayoutGroup.content.localPosition.x;
                        pos.y = GridLayoutGroup.content.localPosition.y + (CellSize + CellSpacing);
                        mMove.LocalTo = pos;
                        mMove.Speed = 35;
                        mMove.Start();
                    }
                    break;
                }
            case TowerDragger.Direction.down:
                {
                    int groupCount = GetGroupCount(mCurrentDbcTowerBattle.Count);
                    // A downward swipe goes to the next row and lowers the content by one pitch,
                    // stopping at the last row. One pitch per row matches how SetScrollPosition
                    // derives y from the index.
                    if (mCurrentGroupIndex + 1 < groupCount)
                    {
                        mCurrentGroupIndex++;
                        mMove = new MoveLocation(GridLayoutGroup.content);
                        mMove.LocalFrom = GridLayoutGroup.content.localPosition;
                        Vector2 pos;
                        pos.x = GridLayoutGroup.content.localPosition.x;
                        pos.y = GridLayoutGroup.content.localPosition.y - (CellSize + CellSpacing);
                        mMove.LocalTo = pos;
                        mMove.Speed = 35;
                        mMove.Start();
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// 奖励信息界面
    /// </summary>
    private void OnLootInfoClick()
    {
        GameUI.Open(PanelId.tower_loot_info);
    }

    /// <summary>
    /// 关闭
    /// </summary>
    private void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
