/*
 * Manages the world boss entry: its lock state, its "new" mark, and a status display refreshed
 * every frame. While the boss is open, a bar fills in proportion to the time left in its window.
 * While it is preparing, a countdown shows time until the preparation expiry. Any other state
 * shows an empty bar. The countdown component is added in Start, which Unity runs before the first
 * Update.
 */
using garravex;
using UnityEngine;
using UnityEngine.UI;

public class WorldBossCheck : UICheck
{
    public GameObject NewMark;
    public Image BossHpBar;
    public Text WorldBossCountdownText;

    /// <summary>
    /// Added at runtime to the countdown text object and retargeted each frame while preparing.
    /// </summary>
    private LongCountdown mCountdown;

    /// <summary>
    /// Refreshes the display every frame, because the bar depends on the current time.
    /// </summary>
    private void Update()
    {
        BossHpUpdate();
    }

    private void Start()
    {
        data = this;

        if (common.Logic.IsFunctionOpened(garravex.FunctionType.world_boss))
        {
            isLocked = false;
            // The mark shows only while the function is open and not yet recorded as opened.
            NewMark.SetActive(!Data.PlayerDataMgr.User.FunctionOpenInfo.IsWorldBossOpened);
        }
        else
        {
            isLocked = true;
            NewMark.SetActive(false);
        }

        // Created before the first BossHpUpdate call, because the preparing case writes to it.
        mCountdown = WorldBossCountdownText.gameObject.AddComponent<LongCountdown>();

        BossHpUpdate();
    }

    private void BossHpUpdate()
    {
        switch (Data.PlayerDataMgr.User.WorldBossInfo.State)
        {
            case commdef.WORLD_BOSS_STATE.WBS_OPEN:
                {
                    // Toggles the bar's parent, so the whole bar container shows or hides as one.
                    BossHpBar.transform.parent.gameObject.SetActive(true);
                    WorldBossCountdownText.gameObject.SetActive(false);

                    // Fraction of the open window still left, for example start 1000, end 2000 and
                    // now 1500 give (2000-1500)/(2000-1000) = 0.5. The subtraction happens before
                    // the cast to float.
                    BossHpBar.fillAmount = (float)(Data.PlayerDataMgr.User.WorldBossInfo.EndUtc - Data.PlayerDataMgr.GetUtcNow()) / (float)(Data.PlayerDataMgr.User.WorldBossInfo.EndUtc - Data.PlayerDataMgr.User.WorldBossInfo.StartUtc);
                }
                break;
            case commdef.WORLD_BOSS_STATE.WBS_PREPARE:
                {
                    BossHpBar.transform.parent.gameObject.SetActive(false);
                    WorldBossCountdownText.gameObject.SetActive(true);

                    // Points the countdown at the preparation expiry, and repeats this every frame
                    // while preparing.
                    mCountdown.ExpiredUtc = Data.PlayerDataMgr.User.WorldBossInfo.PrepareExpiredUtc;
                }
                break;
            // Every other state shows the bar container empty.
            default:
                {
                    BossHpBar.transform.parent.gameObject.SetActive(true);
                    WorldBossCountdownText.gameObject.SetActive(false);

                    BossHpBar.fillAmount = 0.0f;
                }
                break;
        }
    }
}
