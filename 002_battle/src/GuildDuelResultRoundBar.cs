/*
 * Shows one round of a guild duel result: a win or lose label and three ValueJump counters.
 * Refresh sets each counter to run from 0 over the configured frame count. Begin starts them,
 * IsStop reports whether all have finished, and Stop calls Stop on each. The extra points, with
 * their brackets and plus sign, are shown only when the extra is positive.
 */
using static Data;
using UnityEngine;

public class GuildDuelResultRoundBar : MonoBehaviour
{
    public GameObject WinText;
    public GameObject LoseText;
    public ValueJump BuildingHpLostRate;
    public ValueJump GuildPointReward;
    public ValueJump GuildPointExtra;
    public GameObject LeftBracket;
    public GameObject RightBracket;
    public GameObject Plus;

    public void Refresh(GuildDuelResult.DuelRoundResult roundResult)
    {
        if (roundResult.Win)
        {
            WinText.SetActive(true);
            LoseText.SetActive(false);
        }
        else
        {
            WinText.SetActive(false);
            LoseText.SetActive(true);
        }

        var frame = BattleDataMgr.Config.ArenaScoreJumpFrame;

        // Shown as a negative number equal to the rate divided by 100, with the fraction
        // truncated: a rate of 2550 shows -25.
        BuildingHpLostRate.Set(0, - (int)((roundResult.BuildingHpLostRate * 100) / 10000), frame);
        GuildPointReward.Set(0, (int)roundResult.GuildPointReward, frame);
        // The extra counter is set even when it is then hidden, so it still takes part in IsStop.
        GuildPointExtra.Set(0, (int)roundResult.GuildPointExtra, frame);
        if (roundResult.GuildPointExtra > 0)
        {
            GuildPointExtra.gameObject.SetActive(true);
            LeftBracket.SetActive(true);
            RightBracket.SetActive(true);
            Plus.SetActive(true);
        }
        else
        {
            GuildPointExtra.gameObject.SetActive(false);
            LeftBracket.SetActive(false);
            RightBracket.SetActive(false);
            Plus.SetActive(false);
        }
    }

    /// <summary>
    /// Returns true only once all three counters have stopped, including a hidden extra counter.
    /// </summary>
    public bool IsStop()
    {
        if (false == BuildingHpLostRate.IsStop
            || false == GuildPointReward.IsStop
            || false == GuildPointExtra.IsStop)
        {
            return false;
        }

        return true;
    }

    public void Stop()
    {
        BuildingHpLostRate.Stop();
        GuildPointReward.Stop();
        GuildPointExtra.Stop();
    }

    public void Begin()
    {
        BuildingHpLostRate.IsActive = true;
        GuildPointReward.IsActive = true;
        GuildPointExtra.IsActive = true;
    }
}
