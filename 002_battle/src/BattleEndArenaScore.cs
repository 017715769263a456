/*
 * Shows the arena point changes for both players after an arena battle, using the settlement's
 * arena result. Start sets up each counter to run from the pre-battle value to the final value.
 * The owning screen then drives the counters through Begin, IsStop and Stop.
 */
using garravex;
using static Data;
using UnityEngine;
using UnityEngine.UI;

public class BattleEndArenaScore : MonoBehaviour
{
    public Text UserName;
    public Text UserLevel;
    public ValueJump UserOriginalArenaPoint;
    public Text UserArenaPointPlus;
    public ValueJump UserGainArenaPoint;
    public GameObject UserGloryRewardContainer;
    public ValueJump UserGloryReward;

    public Text RivalName;
    public Text RivalLevel;
    public ValueJump RivalOriginalArenaPoint;
    public Text RivalArenaPointPlus;
    public ValueJump RivalGainArenaPoint;

    void Start()
	{
        ArenaResult arenaResult = BattleDataMgr.Settlement.ArenaResult;

        UserName.text = PlayerDataMgr.User.Name;
        UserLevel.text = "Lv." + PlayerDataMgr.User.BaseAttr.Level;

        RivalName.text = arenaResult.RivalName;
        RivalLevel.text = "Lv." + arenaResult.RivalLevel;

        // All five counters use the same frame count, so they run over the same span.
        int jumpFrame = BattleDataMgr.Config.ArenaScoreJumpFrame;

        if (BattleDataMgr.Settlement.Result == commdef.BATTLE_RESULT.BR_WIN)
        {
            UserArenaPointPlus.text = "+";
            RivalArenaPointPlus.text = "-";
            // Before-battle points are rebuilt from the final value. For example, ending on 1200
            // after a win worth 30 makes the counter run from 1170 to 1200.
            UserOriginalArenaPoint.Set(arenaResult.MyArenaPoint - arenaResult.ArenaPointWin, arenaResult.MyArenaPoint, jumpFrame);
            UserGainArenaPoint.Set(0, arenaResult.ArenaPointWin, jumpFrame);
            // On a user win the rival lost ArenaPointLose, so the rival's counter starts that much
            // higher and counts down.
            RivalOriginalArenaPoint.Set(arenaResult.RivalArenaPoint + arenaResult.ArenaPointLose, arenaResult.RivalArenaPoint, jumpFrame);
            RivalGainArenaPoint.Set(0, arenaResult.ArenaPointLose, jumpFrame);
        }
        else
        {
            UserArenaPointPlus.text = "-";
            RivalArenaPointPlus.text = "+";
            // On a loss the roles swap: the user started ArenaPointLose higher and the rival
            // started ArenaPointWin lower.
            UserOriginalArenaPoint.Set(arenaResult.MyArenaPoint + arenaResult.ArenaPointLose, arenaResult.MyArenaPoint, jumpFrame);
            UserGainArenaPoint.Set(0, arenaResult.ArenaPointLose, jumpFrame);
            RivalOriginalArenaPoint.Set(arenaResult.RivalArenaPoint - arenaResult.ArenaPointWin, arenaResult.RivalArenaPoint, jumpFrame);
            RivalGainArenaPoint.Set(0, arenaResult.ArenaPointWin, jumpFrame);
        }
        
        UserGloryReward.Set(0, arenaResult.GloryReward, jumpFrame);
	}

    /// <summary>
    /// Reports true only once every one of the five counters has stopped.
    /// </summary>
    public bool IsStop()
    {
		if (!UserOriginalArenaPoint.IsStop || !UserGainArenaPoint.IsStop || !UserGloryReward.IsStop 
            || !RivalOriginalArenaPoint.IsStop || !RivalGainArenaPoint.IsStop)
		{
			return false;
		}
		return true;
    }

    public void Stop()
    {
		UserOriginalArenaPoint.Stop();
		UserGainArenaPoint.Stop();
		UserGloryReward.Stop();
		RivalOriginalArenaPoint.Stop();
		RivalGainArenaPoint.Stop();
    }

    /// <summary>
    /// Start only configures the counters; this turns each of them active.
    /// </summary>
    public void Begin()
    {
        UserOriginalArenaPoint.IsActive = true;
        UserGainArenaPoint.IsActive = true;
        UserGloryReward.IsActive = true;
        RivalOriginalArenaPoint.IsActive = true;
        RivalGainArenaPoint.IsActive = true;
    }
}
