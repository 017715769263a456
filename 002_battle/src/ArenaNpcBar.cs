/*
 * Shows one NPC opponent row in the arena NPC list. Refresh looks up the ArenaNpc table row by
 * BattleId and rebuilds the background and avatar only when the bound BattleId changes. It then
 * picks one of three states: locked, not ready with a countdown to RefreshUtc, or challengeable
 * with glory and diamond rewards. Start sets fixed labels, the ticket cost digits and the button
 * listeners. A challenge click passes the bound BattleId to ClickCallback; the other two buttons
 * open alerts.
 */
using UnityEngine;
using UnityEngine.UI;
using garravex;
using pb;
using System;

public class ArenaNpcBar : ScrollCell
{
    public Image Background = null;
    public RectTransform AvatarParent = null;
    public Text NpcName = null;
    public Text NpcLevel = null;
    public GameObject GloryRewardParent = null;
    public Text GloryReward = null;
    public GameObject DiamondRewardParent = null;
    public Text DiamondReward = null;
    public Text CountdownText = null;
    public Countdown NpcCountdown = null;
    public Digital CostDigital = null;
    public Button ChallengeBtn = null;
    public Text ChallengeBtnName = null;
    public Button NotReadyBtn = null;
    public Button LockedBtn = null;

    /// <summary>
    /// Avatar instance owned by this row. The old one is destroyed before a new one is created, so
    /// a reused cell holds at most one avatar.
    /// </summary>
    private GameObject mNpcAvatar = null;
    private int mBattleId = 0;
    private Callback<int> mClickCallback = null;

    public Callback<int> ClickCallback { set { Utility.SetClass(ref mClickCallback, value); } }

    private void Start()
    {
        NpcLevel.gameObject.SetActive(false);  // 暂无NPC等级
        CountdownText.text = DbcManager.GetUIText(UIText.text_in_preparation);

        Config config = DbcManager.GetConfig();
        CostDigital.Refresh("Prefab/Icon/Common", "card_level_digital", config.arena_ticket_cost);

        ChallengeBtnName.text = DbcManager.GetUIText(UIText.btn_challenge);

        ChallengeBtn.onClick.AddListener(OnChallengeClick);
        NotReadyBtn.onClick.AddListener(OnNotReadyClick);
        LockedBtn.onClick.AddListener(OnLockedClick);
    }

    public void Refresh(ArenaInfo.NpcInfo npcInfo)
    {
        // Compared before mBattleId is overwritten. When the same NPC is refreshed again, for
        // example when only Ready changes, the sprite reload and avatar re-instantiation are
        // skipped.
        bool isInit = mBattleId != npcInfo.BattleId;
        mBattleId = npcInfo.BattleId;
        ArenaNpc arenaNpc = DbcManager.GetArenaNpc(mBattleId);

        // 背景和头像
        if (isInit)
        {
            // The sprite name ends in the NPC's school as an integer, so a school value of 2 loads
            // "dungeon_basement_bar_bg_2".
            Background.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "dungeon_basement_bar_bg_" + (int)arenaNpc.school);

            if (null != mNpcAvatar)
            {
                Destroy(mNpcAvatar);
            }
            UnityEngine.Object prefab = ResourceManager.Load("Prefab/City/Arena", arenaNpc.avatar_prefab_name);
            mNpcAvatar = Instantiate(prefab) as GameObject;

            RectTransform rt = mNpcAvatar.transform as RectTransform;
            rt.SetParent(AvatarParent);
            rt.localScale = Vector3.one;
            // After parenting, the scale is reset to one and both offsets are zeroed, so the
            // avatar's edges sit exactly on its anchors inside AvatarParent.
            rt.offsetMin = rt.offsetMax = Vector2.zero;
        }

        // 名字
        NpcName.text = DbcManager.GetGlobalText(arenaNpc.name_lang_id);

        // 状态
        if (npcInfo.Locked)
        {
            // A locked NPC hides both rewards and leaves LockedBtn as the only visible button.
            GloryRewardParent.SetActive(false);
            DiamondRewardParent.SetActive(false);
            ChallengeBtn.gameObject.SetActive(false);
            NotReadyBtn.gameObject.SetActive(false);
            LockedBtn.gameObject.SetActive(true);
        }
        else
        {
            GloryRewardParent.SetActive(true);
            DiamondRewardParent.SetActive(true);
            LockedBtn.gameObject.SetActive(false);

            // 奖励
            GloryReward.text = "+" + arenaNpc.glory_reward;
            DiamondReward.text = "+" + arenaNpc.diamond_reward;

            if (npcInfo.Ready)
            {
                ChallengeBtn.gameObject.SetActive(true);
                NotReadyBtn.gameObject.SetActive(false);
            }
            else
            {
                ChallengeBtn.gameObject.SetActive(false);
                NotReadyBtn.gameObject.SetActive(true);

                // Only the not-ready branch sets the countdown; in the other states NpcCountdown
                // keeps its last expiry.
                NpcCountdown.ExpiredUtc = npcInfo.RefreshUtc;
            }
        }
    }
    
    private void OnChallengeClick()
    {
        if (mClickCallback != null)
        {
            mClickCallback(mBattleId);
        }
    }

    private void OnNotReadyClick()
    {
        GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_arena_npc_not_ready));
    }

    private void OnLockedClick()
    {
        GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_npc_locked));
    }
}
