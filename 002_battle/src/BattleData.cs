/*
 * Setup of one battle: its type, id, newbie flag, secret card values and the unit lists.
 * StageUnitDataList has one inner list per stage, and the world boss handler builds a single inner
 * list of allies.
 */
using System.Collections.Generic;

public class BattleData {
	public commdef.BATTLE_TYPE BattleType;	//战斗类型
	public bool IsNewbieBattle;
	public int BattleId;
	public int SecretCardTemplateId;		//秘闻卡Id
	public int SecretBasement;		//秘闻卡基数
	public List<List<UnitData>> StageUnitDataList;
}
