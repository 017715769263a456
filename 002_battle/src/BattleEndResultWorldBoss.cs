/*
 * Result header that also shows the chest grade from the world boss settlement.
 */
using garravex;
using static Data;
using UnityEngine;
using UnityEngine.UI;

public class BattleEndResultWorldBoss : BattleEndResult
{
	public WorldBossChestGrade WorldBossChestGrade;

	protected override void OnStart ()
	{
        WorldBossChestGrade.Refresh(BattleDataMgr.Settlement.WorldBossResult.ChestGrade);
	}
}
