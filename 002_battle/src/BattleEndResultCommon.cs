/*
 * Result header that shows only the battle name set by its base class.
 */
using garravex;
using static Data;
using UnityEngine;
using UnityEngine.UI;

public class BattleEndResultCommon : BattleEndResult
{
	protected override void OnStart ()
	{
		
	}
}
