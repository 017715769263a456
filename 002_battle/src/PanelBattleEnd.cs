/*
 * Battle end screen that runs one BattleEndProcedure at a time. OnStart hides every section,
 * stores the best-time argument and starts with the chapter clear reward procedure. Update
 * forwards each frame to the current procedure. The procedures receive this panel, so they can
 * reach its sections and call SwitchProcedure. Destroying the panel ends the running procedure,
 * and the city button clears the cached battle jump and loads the city scene.
 */
using UnityEngine;
using UnityEngine.UI;
using battle;

public class PanelBattleEnd : PanelNormal
{
    public GameObject Container;
    public GameObject Background;
    public BattleEndClearReward BattleClearReward;
    public BattleEndTime BattleTime;
    public BattleEndResult BattleVictory;
    public BattleEndResult BattleDefeated;
    public BattleEndResult BattleDraw;
    public BattleEndResult WorldBossBattleVictory;
    public Animator SettleAnimator;
    public BattleEndReward BattleReward;
    public BattleEndArenaScore BattleArenaScore;
    public BattleEndGuildDuel BattleGuildDuel;
    public BattleEndWorldBoss BattleWorldBoss;
    public BattleEndLootChest BattleLootChest;
    public BattleEndAgain BattleAgain;
    public BattleEndAgainChapter BattleAgainChapter;
    public BattleEndAgainDungeon BattleAgainDungeon;
    public BattleEndAgainSecret BattleAgainSecret;
    public BattleEndAgainTower BattleAgainTower;
    public Button PanelBtn;
    public Button GotoCityBtn;

    /// <summary>
    /// The single running step; Update calls its Update every frame until it is replaced or
    /// cleared.
    /// </summary>
    private BattleEndProcedure mCurrentProcedure;

    private int mBattleBestTime = 0;
    public int BattleBestTime
    {
        get { return mBattleBestTime; }
    }


    private void Update()
    {
        if (null != mCurrentProcedure)
            mCurrentProcedure.Update();
    }

    protected override void OnStart()
    {
        Background.SetActive(false);
        BattleClearReward.gameObject.SetActive(false);
        BattleTime.gameObject.SetActive(false);
        BattleVictory.gameObject.SetActive(false);
        BattleDefeated.gameObject.SetActive(false);
        BattleDraw.gameObject.SetActive(false);
        WorldBossBattleVictory.gameObject.SetActive(false);
        SettleAnimator.gameObject.SetActive(false);
        BattleReward.gameObject.SetActive(false);
        BattleArenaScore.gameObject.SetActive(false);
        BattleGuildDuel.gameObject.SetActive(false);
        BattleWorldBoss.gameObject.SetActive(false);
        BattleLootChest.gameObject.SetActive(false);
        BattleAgain.gameObject.SetActive(false);
        BattleAgainChapter.gameObject.SetActive(false);
        BattleAgainDungeon.gameObject.SetActive(false);
        BattleAgainSecret.gameObject.SetActive(false);
        BattleAgainTower.gameObject.SetActive(false);

        GotoCityBtn.onClick.AddListener(OnGotoCityClick);

        // Runs before the first procedure starts, so BattleBestTime is already set when that
        // procedure starts.
        InvokeArgs<int>(OnOpen);

        SwitchProcedure(new BattleEndProcedureChapterClearReward(this));
    }

    protected override void OnDestroyed()
    {
        // Ends the running procedure when the panel is destroyed, so its End still runs.
        SwitchProcedure(null);
    }

    private void OnOpen(int battleBestTime)
    {
        mBattleBestTime = battleBestTime;
    }

    /// <summary>
    /// The old procedure's End always runs before the new one's Start. Passing null only stops the
    /// current procedure.
    /// </summary>
    public void SwitchProcedure(BattleEndProcedure procedure)
    {
        if (null != mCurrentProcedure)
            mCurrentProcedure.End();

        mCurrentProcedure = procedure;

        if (null != mCurrentProcedure)
            mCurrentProcedure.Start();
    }

    private void OnGotoCityClick()
    {
        // The cached battle jump is cleared before the city scene is loaded.
        Singleton<GameUICache>.Instance.BattleJump = null;
        SceneLoader.Load(SceneType.city, SceneType.nil);
    }
}
