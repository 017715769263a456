/*
 * Plain data records that describe what happened in one battle step, nested as a tree. A SpellCast
 * holds a main SpellCastInfo plus other casts. Each cast holds SpellMatrix entries for gem-board
 * changes and SpellShoot entries for hits, and both end in a FlutterData that gathers every unit
 * change for that step. Leaf records such as SpellDamage, Dot or Bomb name units only by integer
 * id, so a reader must resolve those ids against the live units. No class has logic or field
 * initializers, so every list and nested object is null until a producer assigns it.
 */
using System;
using System.Collections.Generic;

/// Buff信息
public class BuffInfo {
	public commdef.BUFF_TYPE Type;
	public int DurationTurn;
}

/// 技能数据更新
public class SpellUpdate {
	public int Id;
	public int Mana;
	public int Cooldown;
}

/// 杀掉怪物的战利品
public class KilledLoot {
	public List<int> EnergyList;
	public List<int> GoldList;
	public List<int> DiamondList;
}

/// 死亡信息
public class DeadInfo {
	public bool IsDead;		//怪死亡
}

/// 上下文之一
public class UnitUpdate {
	public int UnitId;
	public int Hp;
	public int MaxHp;
	public int Step;
	/// <summary>
	/// Each list here, and Dead and KilledLoot, stays null unless set, so a reader must null-check
	/// each one before iterating or reading it.
	/// </summary>
	public List<SpellUpdate> SpellUpdateList;
	public List<BuffInfo> BuffList;
	public DeadInfo Dead;
	public KilledLoot KilledLoot;
	public List<int> RemoveSpellIdList;
	public List<int> AddSpellIdList;
}

/// 释放技能造成伤害的信息
public class SpellDamage {
	public int UnitId;		//受击怪的Id
	public commdef.SPELL_DAMAGE_TYPE Type;
	public int Damage;
	public bool IgnoreDefense;	//无视防御后
}

/// 伤害反射
public class SpellReflect {
	public int UnitId;		//被反射的怪Id
	public int Damage;
}

/// 吸血
public class SpellLeech {
	public int UnitId;		//吸血的怪的Id
	public int Leech;
}

/// 治疗
public class SpellHeal {
	public int UnitId;		//治疗的怪Id
	public int Hp;
}

/// 转换宝石
public class TransformGem {
	public commdef.MANA DstMana;
	/// <summary>
	/// Gem positions whose gems all become the single DstMana value.
	/// </summary>
	public List<int> PositionList;
}

/// 匹配宝石吸收怪
public class MatchGemAbsorb {
	public int UnitId;		//怪Id
	public int Mana;		//吸收怪的instance.mana值
}

/// 匹配宝石
public class MatchGem {
	/// <summary>
	/// SlotList holds the matched gem slots, and AbsorbList holds one entry per unit that took mana
	/// from this match.
	/// </summary>
	public List<int> SlotList;
	public List<MatchGemAbsorb> AbsorbList;
	public bool ManaSurge;		//有没有提升水晶
}

/// 爆炸宝石
public class ExplodeGem {
	public List<int> CenterList;		//保存爆炸中心
	public List<MatchGem> MatchList;		//保存爆炸宝石匹配的宝石
}

/// 魔法阵技能效果
public class MatrixEffect {
	public pb.battle.MATRIX_EFFECT EffectType;		//效果类型
	public TransformGem Transform;		//转换宝石
	public ExplodeGem Explode;		//爆炸宝石
	public List<MatchGem> DestroyList;		//消除宝石
}

/// 魔法阵
public class SpellMatrix {
	public MatrixEffect Matrix;		//魔法阵中宝石的操作
	public FlutterData Flutter;		//宝石操作之后怪的状态
}

/// 驱散Debuff
public class BuffResist {
	public int UnitId;		//驱散者Id
	public commdef.BUFF_RESIST_TYPE Type;
}

/// 术式限制
public class SoulRestrict {
	public int UnitId;		//限制者Id
	public int PositionNumber;		//位置排号
}

/// 稀有符文触发
public class RunePrefixTrigger {
	public int UnitId;
	public commdef.RUNE_PREFIX PrefixType;
}

/// 这一轮怪的整体状态改变
public class FlutterData {
	/// <summary>
	/// The lists of bare ids (step, mana, turn gained or lost, endure, heal prevented) only mark
	/// which units had that change and carry no amount.
	/// </summary>
	public List<UnitUpdate> UpdateList;
	public List<Dot> DotList;
	public List<Hot> HotList;
	public List<Bomb> BombList;
	public List<TriggerCast> TriggerList;
	public List<SpellDamage> DamageList;
	public List<SpellReflect> ReflectList;
	public List<SpellHeal> HealList;
	public List<int> HealPreventedUnitIdList;
	public List<SpellLeech> LeechList;
	public List<MountBuff> MountBuffList;
	public List<BuffResist> BuffResistList;
	public List<int> GainStepUnitIdList;
	public List<int> LostStepUnitIdList;
	public List<int> GainManaUnitIdList;
	public List<int> LostManaUnitIdList;
	public List<int> GainTurnUnitIdList;
	public List<int> EndureUnitIdList;
	public List<RunePrefixTrigger> RunePrefixTriggerList;
}

/// 攻击数据
public class SpellShoot {
	public List<int> EffectTargetList;	//技能射击生效目标单位Id
	public FlutterData Flutter;		//射击目标后怪的状态
	public SoulRestrict SoulRestrict;
	/// <summary>
	/// Summoned units arrive as full UnitData, while removed units are given by id alone.
	/// </summary>
	public List<UnitData> SummonUnitList;
	public List<int> RemoveUnitIdList;
	public List<MatrixEffect> RunePrefixMatrixList;
}

/// 怪技能数据
public class TriggerCast {
	public int CasterId;
	public int SpellId;
	/// <summary>
	/// Being a class, a missing stack is null rather than zero, and the same StackInfo type is
	/// reused in SpellCast.TriggerStack.
	/// </summary>
	public StackInfo Stack;

	public class StackInfo {
		public int Stack;
	}
}

/// 技能目标
public class SpellTarget {
	public pb.battle.TARGET_TYPE Type;
	public int TargetId;
	/// <summary>
	/// Type decides which target field applies: a unit through TargetId or a board cell through
	/// GemPosition.
	/// </summary>
	public int GemPosition;
}

/// 怪技能数据
public class SpellCastInfo {
	public int CasterId;
	public int SpellId;
	/// <summary>
	/// True when this cast is a counter rather than a normal turn cast.
	/// </summary>
	public bool IsCounter;
	public SpellTarget ManualTarget;
	public List<SpellMatrix> MatrixList;
	public List<SpellShoot> ShootList;
}

/// 单个怪释放技能 包括伴生攻击
public class SpellCast {
	public SpellCastInfo MainCast;
	public List<SpellCastInfo> OtherCastList;
	public List<TriggerStack> TriggerStackList;

	/// <summary>
	/// Groups the stack records of one caster and spell pair, with one StackInfo per recorded
	/// stack.
	/// </summary>
	public class TriggerStack {
		public int CasterId;
		public int SpellId;
		public List<TriggerCast.StackInfo> StackInfoList;
	}
}

/// 交换格子
public class ExchangeGem {
	public int Src;	//交换的格子1
	public int Dst;	//交换的格子2
}

/// 持续治疗
public class Hot {
	public int UnitId;		//怪Id
	public int Hp;			//怪血量
}

/// 持续伤害
public class Dot {
	public int UnitId;    	//怪Id
	public int Damage;    	//怪血量减少值
	/// <summary>
	/// Carries the same meaning as Bomb.IsEndure below.
	/// </summary>
	public bool IsEndure; // 是否是吃毒本身
}

/// 爆炸伤害
public class Bomb {
	public int UnitId;  //怪Id
	public int Damage;  //怪血量减少值
	public bool IsEndure; // 是否是吃毒本身
}

/// 怪等级套buff
public class MountBuff {
	public int UnitId;
	public commdef.BUFF_TYPE Type;
}

/// 战斗结束
public class BattleEnd {
	public bool CanRevive;
	public int ReviveCost;
}

/// 关卡开始
public class StageStart {
	public int StageIndex;
	public List<commdef.MANA> InitializedGemList;
	public string RivalGuildName;		//仅公会攻城战使用
	public string RivalName;		//仅竞技场使用
}

/// 关卡结束
public class StageEnd {
	public int StageIndex;
	public bool Win;
}
