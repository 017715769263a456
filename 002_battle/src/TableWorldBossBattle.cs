/*
 * Top layer of the world boss screen. It shows the boss name, a time-driven health bar, the
 * remaining challenges and the energy cost, and controls entry to battle. The health bar is
 * recomputed every frame from the event's start and end times, not from damage. OnWorldBossUpdate
 * swaps the fight button for a prepare-countdown button by event state. It runs on server updates
 * and also whenever the table is shown or its data changes, getting null then because it never
 * reads the message. Pressing fight checks challenges, energy and rune bag space in that order
 * before moving to the formation screen.
 */
using commdef;
using common;
using garravex;
using pb;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// 世界Boss界面表层
public class TableWorldBossBattle : PanelTable
{
    public Image BossHpBar;
    public Text BossHpBarProgressValue;
    public Text BossName;
    public Text BossDescription;
    public Text RemainBattleCount;
    public Digital CostDigital;
    public Button BattleBtn;
    public Text BattleBtnName;
    public Button PrepareCountdownBtn;
    public Text PrepareCountdownBtnName;
    /// <summary>
    /// Created in OnStart as a LongCountdown on the prepare button's label; its ExpiredUtc is set
    /// whenever the state is prepare.
    /// </summary>
    private Countdown mBossPrepareCountdown;

    private void Update()
    {
        BossHpUpdate();
    }

    protected override void OnStart()
    {
        RegisterProtocolEvent<worldboss.S_UPDATE>(OPCODE.WORLDBOSS_S_UPDATE, OnWorldBossUpdate);
        BossName.text = DbcManager.GetUIText(UIText.text_world_boss_name);
        BossDescription.text = DbcManager.GetUIText(UIText.text_world_boss_desc);
        Config dbcConfig = DbcManager.GetConfig();
        CostDigital.Refresh("Prefab/Icon/Common", "card_level_digital", dbcConfig.world_boss_energy_cost);
        BattleBtnName.text = DbcManager.GetUIText(UIText.btn_fight);
        BattleBtn.onClick.AddListener(OnBattleClick);
        PrepareCountdownBtn.onClick.AddListener(OnPrepareCountdownClick);
        // This has to exist before OnWorldBossUpdate first runs, since the prepare branch writes
        // to it.
        mBossPrepareCountdown = PrepareCountdownBtnName.gameObject.AddComponent<LongCountdown>();
    }

    protected override void OnTableShow()
    {
        BossHpUpdate();
        OnWorldBossUpdate(null);
    }

    protected override void OnTableDataChanged()
    {
        BossHpUpdate();
        OnWorldBossUpdate(null);
    }

    private void OnWorldBossUpdate(worldboss.S_UPDATE msg)
    {
        RemainBattleCount.text = DbcManager.GetUIText(UIText.text_challenge_count) + Data.PlayerDataMgr.User.WorldBossInfo.RemainChallengeCount;
        WORLD_BOSS_STATE state = Data.PlayerDataMgr.User.WorldBossInfo.State;
        switch (state)
        {
            case WORLD_BOSS_STATE.WBS_PREPARE: // 开放前的准备阶段（表层的Boss血条正常显示，战斗按钮不可点击，显示开放倒计时）
                BattleBtn.gameObject.SetActive(false);
                PrepareCountdownBtn.gameObject.SetActive(true);
                mBossPrepareCountdown.ExpiredUtc = Data.PlayerDataMgr.User.WorldBossInfo.PrepareExpiredUtc;
                break;
            default:
                BattleBtn.gameObject.SetActive(true);
                PrepareCountdownBtn.gameObject.SetActive(false);
                break;
        }
    }

    /// <summary> Boss血条更新 </summary>
    private void BossHpUpdate()
    {
        switch (Data.PlayerDataMgr.User.WorldBossInfo.State)
        {
            case WORLD_BOSS_STATE.WBS_PREPARE: // 准备阶段
                BossHpBar.fillAmount = 1;
                BossHpBarProgressValue.text = "100%";
                break;
            case WORLD_BOSS_STATE.WBS_OPEN: // 开放阶段
                // Worked example: StartUtc 1000, EndUtc 4600 and now 2800 leave 1800 of 3600
                // seconds, so the bar fills to 0.5. After EndUtc the negative remainder is clamped
                // to 0.
                long leftSeconds = Data.PlayerDataMgr.User.WorldBossInfo.EndUtc - Data.PlayerDataMgr.GetUtcNow();
                if (leftSeconds < 0) leftSeconds = 0;
                long totalSeconds = Data.PlayerDataMgr.User.WorldBossInfo.EndUtc - Data.PlayerDataMgr.User.WorldBossInfo.StartUtc;
                // A zero or negative span would divide by zero or invert the ratio, so it falls
                // back to an empty bar.
                if (totalSeconds > 0)
                {
                    BossHpBar.fillAmount = (float)leftSeconds/totalSeconds;
                    BossHpBarProgressValue.text = Logic.Percent(leftSeconds, totalSeconds, "0.#");
                }
                else
                {
                    BossHpBar.fillAmount = 0;
                    BossHpBarProgressValue.text = "0%";
                }
                break;
            default: // 其他情况血条显示为空，正常情况应该不会出现这种情况
                BossHpBar.fillAmount = 0;
                BossHpBarProgressValue.text = "0%";
                break;
        }
    }

    private void OnBattleClick()
    {
        Config dbcConfig = DbcManager.GetConfig();

        // 判断挑战次数，体力值和世界守护者背包容量限制
        if (Data.PlayerDataMgr.User.WorldBossInfo.RemainChallengeCount < 1)
        {
            // The alert quotes the configured daily challenge count, not the remaining one.
            GameUI.Open(PanelId.alert, string.Format(DbcManager.GetUIText(UIText.alert_xxx_battle_times_at_most_every_day),
                dbcConfig.world_boss_daily_challenge_count));
            return;
        }
        if (Data.PlayerDataMgr.User.BaseAttr.Energy < dbcConfig.world_boss_energy_cost)
        {
            // Each failed check opens its own panel and returns, so only the first failing
            // condition is reported.
            GameUI.Open(PanelId.energy_deficiency);
            return;
        }
        // This blocks as soon as the bag count reaches the limit, not only when it goes past it;
        // for example, 200 runes with a limit of 200 already stops entry.
        if (Logic.GetBagRuneCount() >= dbcConfig.rune_bag_capacity_limit)
        {
            GameUI.Open(PanelId.world_boss_rune_bag_full);
            return;
        }

        // 关闭世界BOSS主界面
        GameUI.CloseAll();

        // 跳转至阵型界面（挑战界面）
        GameUI.Open(PanelId.world_boss_formation);
    }

    private void OnPrepareCountdownClick()
    {
        // Opens a countdown popup using the same prepare expiry as the inline countdown, together
        // with a message that the boss has not appeared yet.
        GameUI.Open(PanelId.countdown, Data.PlayerDataMgr.User.WorldBossInfo.PrepareExpiredUtc,
            DbcManager.GetUIText(UIText.popup_world_boss_not_appear_yet));
    }
}
