/*
 * Unit snapshots. UnitData describes one unit as fed into a battle, with its spells keyed by spell
 * id, while UnitSpell and UnitAttr are flat spell and attribute records.
 */
using System.Collections.Generic;

public class UnitSpell {
	public commdef.SPELL_TYPE Type;
	public int Id;
	public int Level;
	public int Mana;
	public int MaxMana;
	public int Cooldown;
	public int MaxCooldown;
}

public class UnitAttr {
	public int Hp;
	public int MaxHp;
	public int Step;
	public int PositionNumber;
}

public class UnitData {
	public bool IsAlly; // 是否是玩家阵营
	public bool IsAid; // 是否是助战
	public int PositionNumber; // 空间位置排号
	public int UnitId; // 怪Id
	public int TemplateId; // 怪静态数据模板Id
	public int Star;
	public bool Awakened;
	public int Level; // 怪的等级
	public int Exp; // 经验值
	public int Hp; // 血量
	public int MaxHp; // 最大血量
	public int Damage; // 伤害总和
	/// <summary>
	/// May be null: the world boss handler stores null when a card has no spell with a prefab.
	/// </summary>
	public Dictionary<int, Spell> SpellId2Spell; // 技能Id->技能数据

	/// <summary>
	/// The world boss handler sets only Level, so Mana, MaxMana and MaxCooldown stay 0 there.
	/// </summary>
	public class Spell {
		public int Level;
		public int Mana; // 技能怒气
		public int MaxMana;
		public int MaxCooldown; // 总冷却时间
	}
}
