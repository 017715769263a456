/*
 * Drives the chapter panel. OnStart wires the buttons and then calls Open with the chapter Id
 * passed when the panel was opened. Open makes the saved difficulty fit the unlocked progress,
 * fills the difficulty dropdown, and looks up the battle Ids for that difficulty. It then sets up
 * a ScrollOptimizer1 that builds and refreshes ChapterBattleBar cells, and which Update advances
 * every frame. Changing the difficulty rebuilds the Id list and refreshes the cells. A first-clear
 * reward popup is shown under narrow conditions and can be closed only after its animation ends.
 */
using UnityEngine;
using UnityEngine.UI;
using common;
using System.Collections.Generic;

/// <summary>
/// 副本面板
/// </summary>
public class PanelChapter : PanelPopupLarge
{
    // 面板名称
    public Text PanelName;

    /// <summary>
    /// 战斗滚动栏
    /// </summary>
    public ScrollRect BattleScroll;

    /// <summary>
    /// 网格布局
    /// </summary>
    public UIGridLayoutGroup GridLayoutGroup;

    /// <summary>
    /// 掉落信息按钮
    /// </summary>
    public Button LootInfoBtn;

    /// <summary>
    /// 掉落信息按钮文字
    /// </summary>
    public Text LootInfoBtnName;

    /// <summary>
    /// 难度选择
    /// </summary>
    public UIDropdown DifficultyDropdown;

    /// <summary>
    /// 关闭按钮
    /// </summary>
    public Button CloseBtn;

    /// <summary>
    /// 通关奖励
    /// </summary>
    public ChapterClearReward ClearReward;

    /// <summary>
    /// 通关奖励界面箭头
    /// </summary>
    public GameObject ClearRewardArrow;

    /// <summary>
    /// 通关奖励界面关闭按钮
    /// </summary>
    public Button ClearRewardCloseBtn;

    /// <summary>
    /// 战役条预设
    /// </summary>
    private Object mCellPrefab;

    /// <summary>
    /// 难度列表
    /// </summary>
    private List<commdef.DIFFICULTY> mDifficultyList = new List<commdef.DIFFICULTY>();

    /// <summary>
    /// 副本战役Id列表
    /// </summary>
    private int[] mBattleIdList;

    /// <summary>
    /// 优化器
    /// </summary>
    private ScrollOptimizer1 mScrollOptimizer;

    /// <summary>
    /// 副本Id
    /// </summary>
    private int mChapterId;

    /// <summary>
    /// 通关奖励动画结束时间
    /// </summary>
    private float mEndTime;

    /// <summary>
    /// 副本Id
    /// </summary>
    public int ChapterId
    {
        get
        {
            return mChapterId;
        }
    }

    /// <summary>
    /// 帧刷新
    /// </summary>
    private void Update()
    {
        // The optimizer is created in Open, so frames before that skip it.
        if (mScrollOptimizer != null)
            mScrollOptimizer.Update();
    }

    /// <summary>
    /// 开始前回调
    /// </summary>
    protected override void OnPreStart()
    {
        // 初始化多语言文本
        LootInfoBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_loot_info);

        // 不显示通关奖励
        ClearReward.gameObject.SetActive(false);
        // The reward popup is hidden by default. Only Open shows it again, and only when its
        // conditions hold.
        ClearRewardArrow.SetActive(false);
        ClearRewardCloseBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// 开始回调
    /// </summary>
    protected override void OnStart()
    {
        // Listeners are added before Open runs, so the dropdown is already wired when
        // SetDifficultyDropdown assigns its value.
        DifficultyDropdown.onValueChanged.AddListener(OnDifficultyChanged);
        DifficultyDropdown.onItemLocked.AddListener(OnDifficultyLocked);
        LootInfoBtn.onClick.AddListener(OnLootInfoClick);
        CloseBtn.onClick.AddListener(OnCloseClick);
        ClearRewardCloseBtn.onClick.AddListener(OnClosePassRewardClick);
        // 副本Id参数
        InvokeArgs<int>(Open);
    }

    /// <summary>
    /// 打开界面
    /// </summary>
    /// <param name="chapterId">副本Id</param>
    public void Open(int chapterId) {
        // The stored Id is used by the later difficulty, loot and close handlers.
        mChapterId = chapterId;
        // 设置难度下拉菜单
        var savedDifficulty = GamePrefs.GetChapterDifficulty(mChapterId);
        ChapterProgress progress;
        Data.PlayerDataMgr.User.ChapterId2Progress.TryGetValue(mChapterId, out progress);
        // A saved difficulty above the unlocked one falls back to Normal, not to the highest
        // unlocked level. For example, saved Hell with progress Hard becomes Normal, and that
        // value is saved.
        if (progress.Difficulty < savedDifficulty) {
            savedDifficulty = commdef.DIFFICULTY.LEVEL_NORMAL;
            GamePrefs.SaveChapterDifficulty(mChapterId, savedDifficulty);
        }
        SetDifficultyDropdown(savedDifficulty, progress.Difficulty);
        var chapter = DbcManager.GetChapter(mChapterId);

        PanelName.text = DbcManager.GetGlobalText(chapter.name_lang_id);
        // 组装战役条信息
        BuildBattleIdList(mChapterId, savedDifficulty);
        // The cell prefab is loaded on every Open. OnBuildCell instantiates it for each visible
        // row.
        mCellPrefab = ResourceManager.Load("Prefab/City/Chapter", "ChapterBattleBar");
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
        // The cell count equals the number of battles at the current difficulty.
        mScrollOptimizer.SetMaxCell(mBattleIdList.Length);
        mScrollOptimizer.start = true;

        // The reward is offered only when both the saved and the progress difficulty are Normal
        // and the chapter has a nonzero reward gift.
        if (savedDifficulty == commdef.DIFFICULTY.LEVEL_NORMAL && progress.Difficulty == commdef.DIFFICULTY.LEVEL_NORMAL && chapter.clear_reward_gift_id != 0) {
            // Chapter 1 shows the reward at Progress 1. Every other chapter shows it at Progress
            // 0.
            if ((mChapterId == 1 && progress.Progress == 1) || (mChapterId != 1 && progress.Progress == 0)) {
                ClearReward.gameObject.SetActive(true);
                ClearRewardArrow.SetActive(true);
                ClearRewardCloseBtn.gameObject.SetActive(true);
                ClearReward.Set(chapter);
                var animator = ClearReward.GetComponent<Animator>();
                // mEndTime is the moment the popup's first animation finishes.
                // OnClosePassRewardClick ignores clicks before it.
                mEndTime = Time.time + Logic.GetFirstAnimationLength(animator);
                // A ScrollRect value of 0 scrolls the list to the bottom while the popup is shown.
                // Closing the popup sets it back to 1, the top.
                BattleScroll.verticalNormalizedPosition = 0.0f;
            }
        }
    }

    /// <summary>
    /// 建立战役条回调
    /// </summary>
    /// <param name="index">战役栏索引</param>
    private GameObject OnBuildCell(int index)
    {
        // Indexes past the battle list get no cell object.
        return (index < mBattleIdList.Length) ? GameObject.Instantiate(mCellPrefab) as GameObject : null;
    }

    /// <summary>
    /// 更新战役条回调
    /// </summary>
    /// <param name="index">战役栏索引</param>
    /// <param name="cell">战役栏</param>
    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < mBattleIdList.Length)
        {
            var bar = cell as ChapterBattleBar;
            bar.Refresh(mBattleIdList[index]);
            // The callback is set again on every update because cells are reused for different
            // rows.
            bar.ClickCallback = OnBattleClick;
        }
    }

    /// <summary>
    /// 组装战役条列表
    /// </summary>
    /// <param name="chapter">副本</param>
    /// <param name="difficulty">难度</param>
    private void BuildBattleIdList(int chapter, commdef.DIFFICULTY difficulty)
    {
        var chapter_t = DbcManager.GetChapter(chapter);
        garravex.Chapter.Battle value;
        chapter_t.difficulty.TryGetValue(difficulty, out value);
        // The battle Ids come from the chapter table's per-difficulty entry for the requested
        // difficulty.
        mBattleIdList = value.battle_id;
    }

    /// <summary>
    /// 设置难度选择框
    /// </summary>
    /// <param name="savedDifficulty">保存的难度</param>
    /// <param name="progressDifficulty">开启的难度</param>
    private void SetDifficultyDropdown(commdef.DIFFICULTY savedDifficulty, commdef.DIFFICULTY progressDifficulty)
    {
        // Both lists are cleared and refilled together, so option index i always maps to
        // mDifficultyList[i].
        mDifficultyList.Clear();
        DifficultyDropdown.options.Clear();
        var index = 0;
        var savedDifficultyIndex = 0;
        // The loop covers every difficulty from Normal up to LEVEL_MAX, so the option index is
        // the difficulty's offset from Normal. mDifficultyList keeps that mapping.
        for (var t = commdef.DIFFICULTY.LEVEL_NORMAL; t < commdef.DIFFICULTY.LEVEL_MAX; t = t + 1)
        {
            mDifficultyList.Add(t);
            DifficultyDropdown.options.Add(new UIDropdown.OptionData()
            {
                checkImage = GetDifficultyNormalSprite(t),
                uncheckImage = GetDifficultySelectedSprite(t),
                lockedImage = GetDifficultyNormalSprite(t),
                text = GetDifficultyName(t),
                locked = progressDifficulty < t
            });
            // If the saved difficulty is not found in the range, savedDifficultyIndex stays 0,
            // which selects Normal.
            if (savedDifficulty == t)
                savedDifficultyIndex = index;
            index++;
        }
        // Setting the value selects the option, and RefreshShownValue updates the caption to match
        // it.
        DifficultyDropdown.value = savedDifficultyIndex;
        DifficultyDropdown.RefreshShownValue();
    }

    /// <summary>
    /// 返回难度名称
    /// </summary>
    /// <param name="difficulty">难度</param>
    /// <returns>难度名称</returns>
    private string GetDifficultyName(commdef.DIFFICULTY difficulty)
    {
        // Any difficulty other than the three listed is named "Normal".
        switch (difficulty)
        {
            case commdef.DIFFICULTY.LEVEL_NORMAL:
                return "Normal";
            case commdef.DIFFICULTY.LEVEL_HARD:
                return "Hard";
            case commdef.DIFFICULTY.LEVEL_HELL:
                return "Hell";
            default:
                return "Normal";
        }
    }

    /// <summary>
    /// 根据难度返回难度选框普通状态图片
    /// </summary>
    /// <param name="difficulty">难度</param>
    /// <returns>图片</returns>
    private Sprite GetDifficultyNormalSprite(commdef.DIFFICULTY difficulty)
    {
        switch (difficulty)
        {
            case commdef.DIFFICULTY.LEVEL_NORMAL:
                return Logic.LoadSprite("Prefab/Icon/Common", "normal_text_normal");
            case commdef.DIFFICULTY.LEVEL_HARD:
                return Logic.LoadSprite("Prefab/Icon/Common", "hard_text_normal");
            case commdef.DIFFICULTY.LEVEL_HELL:
                return Logic.LoadSprite("Prefab/Icon/Common", "hell_text_normal");
        }
        // A difficulty outside the three cases gets no sprite.
        return null;
    }

    /// <summary>
    /// 根据难度返回难度选框选中状态图片
    /// </summary>
    /// <param name="difficulty">难度</param>
    /// <returns>图片</returns>
    private Sprite GetDifficultySelectedSprite(commdef.DIFFICULTY difficulty)
    {
        // These are the same three difficulties as above, using the "_selected" sprite names.
        switch (difficulty)
        {
            case commdef.DIFFICULTY.LEVEL_NORMAL:
                return Logic.LoadSprite("Prefab/Icon/Common", "normal_text_selected");
            case commdef.DIFFICULTY.LEVEL_HARD:
                return Logic.LoadSprite("Prefab/Icon/Common", "hard_text_selected");
            case commdef.DIFFICULTY.LEVEL_HELL:
                return Logic.LoadSprite("Prefab/Icon/Common", "hell_text_selected");
        }
        // Other difficulties get a null sprite here as well.
        return null;
    }

    /// <summary>
    /// 改变难度回调
    /// </summary>
    /// <param name="val">改变选项</param>
    private void OnDifficultyChanged(int val) {
        // val is a dropdown option index, converted through the list built in
        // SetDifficultyDropdown.
        var difficulty = mDifficultyList[val];
        // Choosing the already saved difficulty returns before mScrollOptimizer is used. That is
        // the case for the value Open selects.
        if (difficulty == GamePrefs.GetChapterDifficulty(mChapterId)) {
            return;
        }
        // The new choice is saved before the list is rebuilt, so the next Open and
        // ChapterBattleBar.Refresh read the same difficulty.
        GamePrefs.SaveChapterDifficulty(mChapterId, difficulty);
        BuildBattleIdList(mChapterId, difficulty);
        mScrollOptimizer.SetMaxCell(mBattleIdList.Length);
        // SetMaxCell resizes the list to the new battle count. UpdateCell then makes the visible
        // cells refresh with the new Ids.
        mScrollOptimizer.UpdateCell();
    }

    /// <summary>
    /// 难度锁定回调
    /// </summary>
    /// <param name="val">选项</param>
    private void OnDifficultyLocked(int val) {
        // This runs when the player picks an option marked locked, that is, one above the progress
        // difficulty.
        GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_please_clear_previous_difficulty));
    }

    /// <summary>
    /// 点击掉落信息按钮回掉
    /// </summary>
    private void OnLootInfoClick() {
        // 打开卡牌掉落信息
        var cardTemplateList = new List<int>();
        var chapter = DbcManager.GetChapter(mChapterId);
        var cardLootPack = DbcManager.GetCardLootPack(chapter.loot_card_pack);
        // Zero entries in the loot pack are skipped, so only real template Ids reach the loot
        // panel.
        for (var i = 0; i < cardLootPack.template_id.Length; ++i)
            if (cardLootPack.template_id[i] != 0)
                cardTemplateList.Add(cardLootPack.template_id[i]);
        // The arguments are the rune type and the template list, in the order PanelChapterLootInfo
        // reads them through InvokeArgs.
        GameUI.Open(garravex.PanelId.chapter_loot_info, chapter.loot_rune, cardTemplateList);
    }

    /// <summary>
    /// 点击战斗按钮回调
    /// </summary>
    private void OnBattleClick(int battleId) {
        // Every panel is closed, including this one, before the formation panel opens for the
        // chosen battle.
        GameUI.CloseAll();
        GameUI.Open(garravex.PanelId.chapter_formation, battleId);
    }

    /// <summary>
    /// 关闭通关奖励回调
    /// </summary>
    private void OnClosePassRewardClick() {
        // Clicks that come before the reward animation ends are ignored.
        if (Time.time < mEndTime)
            return;
        ClearReward.gameObject.SetActive(false);
        ClearRewardArrow.SetActive(false);
        ClearRewardCloseBtn.gameObject.SetActive(false);
        // The list scrolls back to the top after the popup closes.
        BattleScroll.verticalNormalizedPosition = 1.0f;
    }

    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    private void OnCloseClick() {
        // The panel closes itself by its own table Id.
        GameUI.Close(DbcPanel.id);
    }
}
