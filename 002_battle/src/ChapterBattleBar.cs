/*
 * Shows one battle row in a chapter's scrolling list. Start wires the fight and lock buttons once.
 * Refresh, called by the owning panel for each reused cell, fills in the battle name and monster
 * slots and decides whether the battle is locked. A fight click passes mBattleId to the callback
 * the owner set, and a lock click shows an alert.
 */
using UnityEngine;
using UnityEngine.UI;
using common;

/// <summary>
/// 副本战斗栏
/// </summary>
public class ChapterBattleBar : ScrollCell
{
    /// <summary>
    /// 战役名称
    /// </summary>
    public Text BattleName;

    /// <summary>
    /// 怪物头像
    /// </summary>
    public CardSlot[] MonsterList;

    /// <summary>
    /// 战斗按钮
    /// </summary>
    public Button BattleBtn;

    /// <summary>
    /// 战斗按钮文字
    /// </summary>
    public Text BattleBtnName;

    /// <summary>
    /// 锁按钮
    /// </summary>
    public Button LockedBtn;

    /// <summary>
    /// 点击回调
    /// </summary>
    private Callback<int> mClickCallback;

    /// <summary>
    /// 副本战役Id
    /// </summary>
    private int mBattleId;

    /// <summary>
    /// 赋值Setter
    /// </summary>
    public Callback<int> ClickCallback
    {
        set { mClickCallback = value; }
    }

    /// <summary>
    /// 战役Id
    /// </summary>
    public int BattleId
    {
        get { return mBattleId; }
    }

    /// <summary>
    /// 启动时回调
    /// </summary>
    private void Start()
    {
        BattleBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_fight);
        BattleBtn.onClick.AddListener(OnBattleClick);
        LockedBtn.onClick.AddListener(OnLockedClick);
    }

    /// <summary>
    /// 刷新
    /// </summary>
    /// <param name="battleId">副本战役Id</param>
    public void Refresh(int battleId)
    {
        mBattleId = battleId;
        var index = DbcManager.GetChapterBattleIndex(mBattleId);
        var chapterId = DbcManager.GetChapterId(mBattleId);
        var chapter_t = DbcManager.GetChapter(chapterId);

        // The shown number is one-based. Battle index 0 appears as "1. " followed by its localized
        // name.
        BattleName.text = (index + 1) + ". " + DbcManager.GetGlobalText(chapter_t.battle_name_lang_id[index]);
        var battle_t = DbcManager.GetChapterBattle(mBattleId);
        var monsterList = Logic.GetMonsterByPackId(battle_t.monster_pack_id);
        // 赋值怪物卡牌
        for (var i = 0; i < MonsterList.Length; ++i)
            if (i < monsterList.Count) {
                MonsterList[i].gameObject.SetActive(true);
                MonsterList[i].Refresh(monsterList[i].template_id, monsterList[i].star, monsterList[i].awakened, 0, false);
            } else {
                MonsterList[i].gameObject.SetActive(false);
            }

        // Monsters beyond the number of prefab slots are not shown. Only this log records that
        // they were dropped.
        if (MonsterList.Length < monsterList.Count)
            Debugger.LogError("ChapterBattleBar预设的CardSlot数量不足，数量：" + monsterList.Count);

        ChapterProgress progress;
        // If the chapter has no progress entry, progress keeps its default value.
        Data.PlayerDataMgr.User.ChapterId2Progress.TryGetValue(chapterId, out progress);
        var chapterDifficulty = GamePrefs.GetChapterDifficulty(chapterId);
        // Locking applies only when the selected difficulty equals the progress difficulty. For
        // example, with Progress 2 at that difficulty, indexes 0–2 are open and index 3 onward are
        // locked. Other difficulties show every battle unlocked.
        var locked = (chapterDifficulty == progress.Difficulty && index > progress.Progress);
        if (locked) {
            BattleBtn.gameObject.SetActive(false);
            LockedBtn.gameObject.SetActive(true);
        } else {
            BattleBtn.gameObject.SetActive(true);
            LockedBtn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 挑战按钮点击回调
    /// </summary>
    private void OnBattleClick()
    {
        // No callback is required. Without one, a fight click does nothing.
        if (mClickCallback != null)
            mClickCallback(mBattleId);
    }

    /// <summary>
    /// 锁按钮点击回调
    /// </summary>
    private void OnLockedClick()
    {
        GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_please_clear_previous_battle));
    }
}
