/*
 * Shows one entry in the revenge list, which is a past defense against another player. Refresh
 * stores the record id and the other player's user id, styles the row by whether the defense was
 * won, and shows how long ago it happened. It then either offers revenge with the current level's
 * glory reward, or shows the finished state with a result mark and a mask. A revenge click passes
 * both stored ids to the callback given through ClickCallback; the cleared button only opens an
 * alert.
 */
using UnityEngine;
using UnityEngine.UI;
using garravex;
using static Data;
using commdef;
using pb;

public class ArenaRevengeRecordBar : ScrollCell
{
    public GameObject WinBackground = null;
    public GameObject LoseBackground = null;
    public Text DefenseResult = null;
    public Text DefenseTime = null;
    public Text PlayerName = null;
    public Text PlayerLevel = null;
    public GameObject GloryRewardParent = null;
    public Text GloryReward = null;
    public GameObject RevengeVictoryMark = null;
    public GameObject RevengeDefeatMark = null;
    public GameObject RevengedMask = null;
    public Digital CostDigital = null;
    public Button RevengeBtn = null;
    public Text RevengeBtnName = null;
    public Button ClearedBtn = null;

    private Callback<int, long> mClickCallback = null;
    /// <summary>
    /// Record id; zero means the row is unbound and blocks the revenge callback. mUserId is passed
    /// along with it but is not checked.
    /// </summary>
    private int mId = 0;
    private long mUserId = 0;

    public Callback<int, long> ClickCallback { set { Utility.SetClass(ref mClickCallback, value); } }

    private void Start()
    {
        RevengeBtnName.text = DbcManager.GetUIText(UIText.btn_revenge);

        Config config = DbcManager.GetConfig();
        CostDigital.Refresh("Prefab/Icon/Common", "card_level_digital", config.arena_ticket_cost);

        RevengeBtn.onClick.AddListener(OnRevengeClick);
        ClearedBtn.onClick.AddListener(OnClearedClick);
    }

    public void Refresh(arena.RevengePlayer player)
    {
        common.Logic.CheckId(player.id);
        common.Logic.CheckId(player.user_id);

        mId = player.id;
        mUserId = player.user_id;

        if (player.defense_victory)    // 我方胜利
        {
            WinBackground.SetActive(true);
            LoseBackground.SetActive(false);
            // A won and a lost defense differ in the active background object and in the color
            // wrapped around the result text.
            DefenseResult.text = UIUtility.EncodeColor(229, 222, 134, DbcManager.GetUIText(UIText.text_defense_win));
        }
        else
        {
            WinBackground.SetActive(false);
            LoseBackground.SetActive(true);
            DefenseResult.text = UIUtility.EncodeColor(140, 156, 172, DbcManager.GetUIText(UIText.text_defense_lose));
        }

        // The elapsed time runs from PlayerDataMgr's current UTC to the recorded defense_utc.
        DefenseTime.text = common.Logic.GetTimeAgo(PlayerDataMgr.GetUtcNow(), player.defense_utc);
        PlayerName.text = player.name;
        PlayerLevel.text = "Lv." + player.level;

        // NO_REVENGE means revenge has not happened yet, so the reward and revenge button are shown.
        if (player.revenge_result == arena.RevengePlayer.REVENGE_RESULT.NO_REVENGE)
        {
            GloryRewardParent.SetActive(true);
            RevengeVictoryMark.SetActive(false);
            RevengeDefeatMark.SetActive(false);
            RevengedMask.SetActive(false);
            RevengeBtn.gameObject.SetActive(true);
            ClearedBtn.gameObject.SetActive(false);

            // As in the duel list, the reward is the local player's own level base reward. With
            // AL_NONE the code only logs, and the old reward text stays.
            if (PlayerDataMgr.User.ArenaInfo.CurrentRank.ArenaLevel == ARENA_LEVEL.AL_NONE)
            {
                Debugger.LogError("当前竞技场级别为:AL_NONE");
            }
            else
            {
                ArenaLevel arenaLevel = DbcManager.GetArenaLevel(PlayerDataMgr.User.ArenaInfo.CurrentRank.ArenaLevel);
                GloryReward.text = "+" + arenaLevel.base_glory_reward;
            }
        }
        else
        {
            // Any result other than NO_REVENGE counts as finished. The reward and revenge button
            // hide, the mask and cleared button show, and exactly one of the two marks is active
            // depending on whether the result equals DEFEATED.
            bool succeed = player.revenge_result == arena.RevengePlayer.REVENGE_RESULT.DEFEATED;

            GloryRewardParent.SetActive(false);
            RevengeVictoryMark.SetActive(!succeed);
            RevengeDefeatMark.SetActive(succeed);
            RevengedMask.SetActive(true);
            RevengeBtn.gameObject.SetActive(false);
            ClearedBtn.gameObject.SetActive(true);
        }
    }

    private void OnRevengeClick()
    {
        if (mClickCallback != null && mId != 0)
        {
            mClickCallback(mId, mUserId);
        }
    }

    private void OnClearedClick()
    {
        GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_revenge_successfully));
    }
}
