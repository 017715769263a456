/*
 * Shows this battle's time next to the best time. When they are equal, it plays the new-time
 * animation from its start and a sound.
 */
using garravex;
using pb.battle;
using UnityEngine;
using UnityEngine.UI;
using static Data;

public class BattleEndTime : MonoBehaviour 
{
	public Text CostTime;
	public Text BestTime;
	public Animator NewTimeAnimator;

    public void Show(int bestTime)
    {
        CostTime.text = Utility.TimeFormat(BattleDataMgr.BattleSeconds);
		BestTime.text = Utility.TimeFormat(bestTime);

        if (bestTime == BattleDataMgr.BattleSeconds)
        {
            NewTimeAnimator.Play("new_battle_time", 0, 0);
            SeManager.Play(PlayerDataMgr.Config.SeComRuneSuit);
        }
    }
}
