/*
 * Shows one opponent row in the arena duel list. Refresh fills name, level and arena points from a
 * server DuelPlayer, keeps its uid, and switches between a challenge state and a cleared state
 * based on is_voctory. Start sets the button label and ticket cost and wires both buttons. A
 * challenge click hands the stored uid to the callback given through ClickCallback, while a
 * cleared click only opens an alert.
 */
using UnityEngine;
using UnityEngine.UI;
using garravex;
using static Data;
using pb;

public class ArenaDuelPlayerBar : ScrollCell
{
    public Text PlayerName = null;
    public Text PlayerLevel = null;
    public Text ArenaPoint = null;
    public GameObject GloryRewardParent = null;
    public Text GloryReward = null;
    public Digital CostDigital = null;
    public Button ChallengeBtn = null;
    public Text ChallengeBtnName = null;
    public Button ClearedBtn = null;

    private Callback<long> mClickCallback = null;
    /// <summary>
    /// Zero until Refresh runs; OnChallengeClick treats zero as no bound player and skips the
    /// callback.
    /// </summary>
    private long mUserId = 0;

    public Callback<long> ClickCallback { set { Utility.SetClass(ref mClickCallback, value); } }

    private void Start()
    {
        ChallengeBtnName.text = DbcManager.GetUIText(UIText.btn_challenge);

        Config config = DbcManager.GetConfig();
        CostDigital.Refresh("Prefab/Icon/Common", "card_level_digital", config.arena_ticket_cost);

        ChallengeBtn.onClick.AddListener(OnChallengeClick);
        ClearedBtn.onClick.AddListener(OnClearedClick);
    }

    public void Refresh(arena.DuelPlayer player)
    {
        common.Logic.CheckId(player.uid);

        mUserId = player.uid;
        PlayerName.text = player.name;
        PlayerLevel.text = "Lv." + player.level;
        ArenaPoint.text = player.arena_point.ToString();

        if (player.is_voctory)
        {
            GloryRewardParent.SetActive(false);
            ChallengeBtn.gameObject.SetActive(false);
            ClearedBtn.gameObject.SetActive(true);
        }
        else
        {
            GloryRewardParent.SetActive(true);
            ChallengeBtn.gameObject.SetActive(true);
            ClearedBtn.gameObject.SetActive(false);

            // The glory reward shown comes from the local player's current arena level, not from
            // the opponent. With AL_NONE no level row is looked up, and GloryReward keeps whatever
            // text it had.
            if (PlayerDataMgr.User.ArenaInfo.CurrentRank.ArenaLevel == commdef.ARENA_LEVEL.AL_NONE)
            {
                Debugger.LogError("当前竞技场级别为：AL_NONE");
            }
            else
            {
                ArenaLevel arenaLevel = DbcManager.GetArenaLevel(PlayerDataMgr.User.ArenaInfo.CurrentRank.ArenaLevel);
                GloryReward.text = "+" + arenaLevel.base_glory_reward;
            }
        }
    }
    
    private void OnChallengeClick()
    {
        if (mClickCallback != null && mUserId != 0)
        {
            mClickCallback(mUserId);
        }
    }

    private void OnClearedClick()
    {
        GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_duel_victory));
    }
}
