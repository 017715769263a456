/*
 * Mutable state shared across one battle: the BattleData and config it started from, formations,
 * settlement, turn and focus tracking, and the auto, takeover and pause flags. The world boss
 * handler creates a new instance for each battle, so this state resets by replacement and not
 * field by field.
 */
using System.Collections.Generic;

public class BattleDataManager {
	public BattleData Data;
	public battle.BattleConfig Config;
	public commdef.FORMATION_TYPE AllyFormationType;
	public commdef.FORMATION_TYPE EnemyFormationType;
	public BattleSettlement Settlement;
	public pb.battle.S_INTERRUPT.INTERRUPT_TYPE InterruptType;	//打断类型
	public int SpeedMultiplier;
	public bool IsBattleEnd;
	public int CurrentTurnUnitId;
	public int FocusTargetId;
	public bool IsExchanged; //标记可以立即发动技能
	public long BattleStartTime;
	public int BattleSeconds;

	public bool IsAutoFight;
	public bool IsTakeover; //是否托管
	public bool IsProcedurePause; //流程暂停了
	public int CurrentStageIndex;
	/// <summary>
	/// -1 lies outside any valid index, so it marks that no stage was given up.
	/// </summary>
	public int GiveUpStageIndex = -1; //放弃战斗关卡Index
	/// <summary>
	/// Two-level lookup, spell id then school, that yields that spell's config for that school. It
	/// starts empty, not null, so lookups need no null check.
	/// </summary>
	public Dictionary<int, Dictionary<commdef.SCHOOL, battle.SpellConfig>> SpellId2Config = new Dictionary<int, Dictionary<commdef.SCHOOL, battle.SpellConfig>>();
	public List<BattleAction> BattleActionList = new List<BattleAction>();
}
