/*
 * End-of-battle buttons for chapter battles. Replay opens the chapter formation panel for the same
 * battle, and next opens it for the following battle in the chapter. The following battle is
 * looked up in the chapter's battle list for the difficulty stored in preferences; a result of 0
 * means there is none, and NoNextBattleBtn is shown instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleEndAgainChapter : MonoBehaviour
{
    // Interface
    public Button BattleAgainBtn;
    public Text BattleAgainBtnName;

    public Button NextBattleBtn;
    public Text NextBattleBtnName;

    public Button NoNextBattleBtn;
    public Text NoNextBattleBtnName;

    // Unity built-in methods

private void Start()
    {
        // Text
        BattleAgainBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_battle_again);
        // Both next buttons share the same label text.
        NoNextBattleBtnName.text = NextBattleBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_next_battle);

        // Btns
        BattleAgainBtn.gameObject.SetActive(true);
        BattleAgainBtn.onClick.AddListener(OnBattleAgainClick);
        NextBattleBtn.onClick.AddListener(OnNextBattleClick);
        
        int nextBattleId = GetNextBattleId();
        if (0 < nextBattleId)
        {
            NextBattleBtn.gameObject.SetActive(true);
            NoNextBattleBtn.gameObject.SetActive(false);
        }
        else
        {
            NextBattleBtn.gameObject.SetActive(false);
            NoNextBattleBtn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Returns the id at the index after the current battle in that difficulty's list, or 0 when
    /// the current battle is last. Example: index 2 in a five-battle list returns the entry at
    /// index 3.
    /// </summary>
    private int GetNextBattleId()
    {
        int chapterId = DbcManager.GetChapterId(Data.BattleDataMgr.Data.BattleId); // 战役对应的章节
        commdef.DIFFICULTY difficuty = GamePrefs.GetChapterDifficulty(chapterId);
        garravex.Chapter ch = DbcManager.GetChapter(chapterId);

        garravex.Chapter.Battle battleDBC;
        ch.difficulty.TryGetValue(difficuty, out battleDBC);

        int battleIndex = DbcManager.GetChapterBattleIndex(Data.BattleDataMgr.Data.BattleId);
        if (battleIndex + 1 < battleDBC.battle_id.Length)
        {
            return battleDBC.battle_id[battleIndex + 1];
        }

        return 0;
    }
    // Base methods

    private void OnBattleAgainClick()
    {
        GameUI.Open(garravex.PanelId.battle_chapter_formation, Data.BattleDataMgr.Data.BattleId);
    }

    private void OnNextBattleClick()
    {
        // Recomputed at click time instead of reusing the result from Start.
        int nextBattleId = GetNextBattleId(); 
        if (0 == nextBattleId)
        {
            Debugger.LogError("已是最后一关");
            return;
        }

        int chapterId = DbcManager.GetChapterId(Data.BattleDataMgr.Data.BattleId); // 战役对应的章节
        ChapterProgress progress;
        Data.PlayerDataMgr.User.ChapterId2Progress.TryGetValue(chapterId, out progress);
        commdef.DIFFICULTY difficulty = GamePrefs.GetChapterDifficulty(chapterId);
        // The next battle is gated by progress only when the chosen difficulty matches the
        // player's progress difficulty; its index must not exceed the recorded progress.
        if (difficulty == progress.Difficulty)
        {
            // 对于同一难度，只能挑战最高关，
            int battleIndex = DbcManager.GetChapterBattleIndex(nextBattleId);
            if (battleIndex > progress.Progress)
            {
                // 要求通关当前关卡
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_need_clear_current_battle));
                return;
            }
        }

        GameUI.Open(garravex.PanelId.battle_chapter_formation, nextBattleId);
    }
}
