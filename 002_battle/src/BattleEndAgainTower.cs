/*
 * Builds the button row shown after a tower battle ends, choosing buttons by the battle result and
 * the player's tower progress. Start labels the buttons, wires the listeners and picks which
 * buttons are visible. It then calls OnGameActivityUpdate once to fill in the energy costs, and
 * the same handler reruns whenever the server pushes an activity update. A shown cost is zero when
 * the tower is free, or when the player's progress on that difficulty is already past the floor;
 * otherwise it is the floor's energy cost. The click handlers apply the same rule to decide
 * between the energy-deficiency panel and the formation panel.
 */
using garravex;
using System;
using static Data;
using UnityEngine;
using pb;
using pb.activity;
using UnityEngine.UI;
using commdef;

public class BattleEndAgainTower : MonoBehaviourEx
{
    public Button BattleAgainBtn;
	public Text BattleAgainBtnName;
    public Digital BattleAgainCostDigital;

	public Button NextStageBtn;
    public Text NextStageBtnName;
    public Digital NextStageCostDigital;

	public Button NoNextStageBtn;
	public Text NoNextStageBtnName;
	public Digital NoNextStageCostDigital;

	public Button StopBtn;
	public Text StopBtnName;

	private void Start () 
	{
		// Cost labels depend on the tower-free flag, so they are recomputed each time an activity
		// update arrives.
		RegisterProtocolEvent<S_GAME_ACTIVITY_UPDATE>(OPCODE.ACTIVITY_S_GAME_ACTIVITY_UPDATE,OnGameActivityUpdate);
	
		BattleAgainBtnName.text = DbcManager.GetUIText (UIText.btn_battle_again);
		NextStageBtnName.text = NoNextStageBtnName.text =  DbcManager.GetUIText (UIText.btn_next_floor);
		StopBtnName.text = DbcManager.GetUIText (UIText.btn_stop);
        StopBtn.gameObject.SetActive(true);

		BattleAgainBtn.onClick.AddListener (OnBattleAgainClick);
		NextStageBtn.onClick.AddListener (OnNextStageClick);
		StopBtn.onClick.AddListener (OnStopClick);

		// The no-next-floor button gets no click listener, so its cost is set once to zero here
		// and never recomputed.
		NoNextStageCostDigital.Refresh ("Prefab/Icon/Common", "card_level_digital", 0);

        TowerBattle curTowerBattle = DbcManager.GetTowerBattle(BattleDataMgr.Data.BattleId);

        // After a win, retrying is hidden and the next-floor choice depends on whether a floor
        // exists at stage + 1 of the same difficulty. After a loss, only retry and stop remain.
        if (BattleDataMgr.Settlement.Result == BATTLE_RESULT.BR_WIN)
        {
            BattleAgainBtn.gameObject.SetActive(false);
			
            TowerBattle nextTowerBattle = GetNextBattle(curTowerBattle);
			if (nextTowerBattle == null)
			{
                NextStageBtn.gameObject.SetActive(false);
				NoNextStageBtn.gameObject.SetActive(true);
			}
			else
			{
                NextStageBtn.gameObject.SetActive(true);
				NoNextStageBtn.gameObject.SetActive(false);
			}
        }
        else 
        {
            BattleAgainBtn.gameObject.SetActive(true);

            NextStageBtn.gameObject.SetActive(false);
            NoNextStageBtn.gameObject.SetActive(false);
        }

        // The handler never reads its message, so passing null fills the costs for the initial
        // state.
        OnGameActivityUpdate(null);
    }

    void OnGameActivityUpdate(S_GAME_ACTIVITY_UPDATE msg)
    {
        // While the tower is free, both costs show zero whatever the progress is.
        if (PlayerDataMgr.User.FreeMark.IsTowerFree)
        {
            BattleAgainCostDigital.Refresh("Prefab/Icon/Common", "card_level_digital", 0);
            NextStageCostDigital.Refresh("Prefab/Icon/Common", "card_level_digital", 0);
        }
        else
        {
            TowerBattle curTowerBattle = DbcManager.GetTowerBattle(BattleDataMgr.Data.BattleId);
            if (BattleDataMgr.Settlement.Result == BATTLE_RESULT.BR_WIN)
            {
                TowerBattle nextTowerBattle = GetNextBattle(curTowerBattle);
                if (nextTowerBattle != null)
                {
                    TowerInfo.TowerProgress progress = null;
                    // This expects an entry for the difficulty, because progress is read without a
                    // null check.
                    PlayerDataMgr.User.TowerInfo.Difficulty2Progress.TryGetValue(nextTowerBattle.difficulty, out progress);
                    // Example: for floor 5, a progress of 5 gives 5 > 4 and a shown cost of 0,
                    // while a progress of 4 shows energy_cost.
                    NextStageCostDigital.Refresh("Prefab/Icon/Common", "card_level_digital", progress.Progress > (nextTowerBattle.stage - 1) ? 0 : nextTowerBattle.energy_cost);

                }
            }
            else
            {
                TowerInfo.TowerProgress progress = null;
                PlayerDataMgr.User.TowerInfo.Difficulty2Progress.TryGetValue(curTowerBattle.difficulty, out progress);
                // This uses the same rule as above, but for the floor just fought, since a loss
                // offers a retry.
                BattleAgainCostDigital.Refresh("Prefab/Icon/Common", "card_level_digital", progress.Progress > (curTowerBattle.stage - 1) ? 0 : curTowerBattle.energy_cost);
            }
        }
    }

    /// <summary>
    /// Scans the whole tower table and returns the first entry with the same difficulty and a stage
    /// one higher. It returns null on the last floor. The current battle must not be null.
    /// </summary>
    private TowerBattle GetNextBattle(TowerBattle currentTowerBattle)
    {
        for (int i = 0; i < DbcManager.TowerBattle.Length; i++)
        {
            TowerBattle nextTowerBattle = DbcManager.TowerBattle[i];
            if (nextTowerBattle != null
                    && currentTowerBattle.difficulty == nextTowerBattle.difficulty
                    && currentTowerBattle.stage + 1 == nextTowerBattle.stage)
            {
                return nextTowerBattle;
            }
        }
        return null;
    }

    void OnBattleAgainClick()
    {
        TowerBattle battle = DbcManager.GetTowerBattle(BattleDataMgr.Data.BattleId);
		if(!PlayerDataMgr.User.FreeMark.IsTowerFree)
		{
            TowerInfo.TowerProgress progress = null;
            PlayerDataMgr.User.TowerInfo.Difficulty2Progress.TryGetValue(battle.difficulty, out progress);
            // The energy check applies only when the floor would cost energy (progress ≤ stage −
            // 1) and the player has less energy than it costs. Otherwise the formation panel opens
            // directly.
            if (progress.Progress <= battle.stage - 1 && PlayerDataMgr.User.BaseAttr.Energy < battle.energy_cost)
	        {
		        GameUI.Open(PanelId.energy_deficiency);
		        return;
	        }
		}

        GameUI.Open(PanelId.battle_tower_formation, battle.id);
    }

    void OnNextStageClick()
    {
        TowerBattle curBattle = DbcManager.GetTowerBattle(BattleDataMgr.Data.BattleId);
        // Reaching here assumes a next floor exists; Start shows this button only in that case.
        TowerBattle nextBattle = GetNextBattle(curBattle);

        if (!PlayerDataMgr.User.FreeMark.IsTowerFree)
        {
            TowerInfo.TowerProgress progress = null;
            PlayerDataMgr.User.TowerInfo.Difficulty2Progress.TryGetValue(nextBattle.difficulty, out progress);
            if (progress.Progress <= nextBattle.stage - 1 && PlayerDataMgr.User.BaseAttr.Energy < nextBattle.energy_cost)
            {
                GameUI.Open(PanelId.energy_deficiency);
                return;
            }
        }

        GameUI.Open(PanelId.battle_tower_formation, nextBattle.id);
    }

	void OnStopClick()
	{
		// Stopping returns to the city scene.
		SceneLoader.Load(SceneType.city, SceneType.nil);
	}

}
