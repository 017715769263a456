/*
 * Models one battle unit on the presentation side and passes its events on to per-kind handlers.
 * The constructor copies HP and position from UnitData, reads mana types and spells from the spell
 * table, and creates one handler for each kind of float text or effect; FrameProcess ticks them
 * all in a fixed order. AttrUpdate applies updates where -1 or null means no change and pushes
 * each real change to the BattleCard. BattleEffect and its subclasses wrap spawned particle
 * objects, which EffectManager ticks and removes once they complete: either after their longest
 * particle duration or when a move finishes.
 */
using commdef;
using System;
using System.Collections.Generic;
using static Data;
using UnityEngine;

namespace battle
{
    /** 单位 */
    public class Unit
    {
        /** 战斗 */
        private readonly Battle mBattle;
        /** 单位数据 */
        private readonly UnitData mData;
        /** 卡牌配置（表现层）*/
        private readonly CardConfig mConfig;
        /** 卡牌（表现层）*/
        private readonly BattleCard mCard;
        /** 属性 */
        private UnitAttr mAttr;
        /** 魔法类型 */
        private MANA mMainMana;
        /// <summary>
        /// Like mMainMana, this is taken from the first SPELL_MANA spell found, and it stays
        /// MANA_NONE when the unit has none.
        /// </summary>
        private MANA mSecondaryMana;
        /** 技能（ID：技能模型）*/
        private Dictionary<int, UnitSpell> mSpellId2Spell = new Dictionary<int, UnitSpell>();
        /** Buff列表 */
        private List<BuffInfo> mBuffList = new List<BuffInfo>();
        /** 特效管理器 */
        private EffectManager mEffectManager;
        /** 击飞动作处理 */
        private MotionHitted mMotionHitted;
        /** 死亡复活处理器 */
        private DieNReviveHandler mDieNReviveHandler;
        /** 伤害分类飘字处理器 */
        private DamageCategoryHandler mDamageCategoryHandler;
        /** 伤害结果类型飘字处理器 */
        private DamageResultHandler mDamageResultHandler;
        /** 技能分类（施法/触发）特效处理器 */
        private CastSpellCategoryHandler mCastSpellCategoryHandler;
        /** Buff类别处理器 */
        private BuffCategoryHandler mBuffCategoryHandler;
        /** 引爆类别处理器 */
        private BombCategoryHandler mBombCategoryHandler;
        /** 击杀掉落飘字处理器 */
        private KilledLootHandler mKilledLootHandler;
        /** 是否己方单位 */
        private bool mIsAlly;
        /** 是否正在打击（一般在动作播放过程中标记）*/
        private bool mIsStriking;
        /** 当前是否傀儡状态 */
        private bool mIsPuppet;
        /** 是否已死亡 */
        private bool mIsDead;

        /// <summary>
        /// mConfig is built before mCard is assigned, so BuildCardConfig reads the GameObject from
        /// the card parameter. BuildManaType and BuildSpell both need mData to be set first. Each
        /// handler takes this unit, and all of them are ticked from FrameProcess.
        /// </summary>
        public Unit(Battle battle, UnitData data, BattleCard card)
        {
            mBattle = battle;
            mData = data;
            mConfig = BuildCardConfig(card.gameObject, data);
            mCard = card;
            // Only HP, max HP and position come from data. Step and the other attributes start at
            // UnitAttr defaults until AttrUpdate sets them.
            mAttr = new UnitAttr { Hp = data.Hp, MaxHp = data.MaxHp, PositionNumber = data.PositionNumber };
            BuildManaType();
            BuildSpell();
            // The stored side is flipped by the IsAlly property while IsPuppet is set, so a puppet
            // counts for the other side without mIsAlly changing.
            mIsAlly = data.IsAlly;
            mEffectManager = new EffectManager();
            mMotionHitted = new MotionHitted(this);
            mDieNReviveHandler = new DieNReviveHandler(this);
            mDamageCategoryHandler = new DamageCategoryHandler(this);
            mDamageResultHandler = new DamageResultHandler(this);
            mCastSpellCategoryHandler = new CastSpellCategoryHandler(this);
            mBuffCategoryHandler = new BuffCategoryHandler(this);
            mBombCategoryHandler = new BombCategoryHandler(this);
            mKilledLootHandler = new KilledLootHandler(this);
        }

        /** 战斗 */
        public Battle Battle { get { return mBattle; } }
        /** 单位数据 */
        public UnitData UnitData { get { return mData; } }
        /** 配置数据 */
        public CardConfig CardConfig { get { return mConfig; } }
        /** 卡牌 */
        public BattleCard Card { get { return mCard; } }
        /** 单位属性 */
        public UnitAttr Attr { get { return mAttr; } }
        /** 主魔类型 */
        public MANA MainMana { get { return mMainMana; } }
        /** 副魔类型 */
        public MANA SecondaryMana { get { return mSecondaryMana; } }
        /** Buff */
        public List<BuffInfo> BuffList { get { return mBuffList; } }
        /** 特效管理器 */
        public EffectManager EffectManager { get { return mEffectManager; } }
        /** 本单位是否己方 */
        public bool IsAlly { get { return mIsPuppet ? !mIsAlly : mIsAlly; } }
        /** 正在打击 */
        public bool IsStriking { get { return mIsStriking; } set { mIsStriking = value; } }
        /** 当前是否傀儡状态 */
        public bool IsPuppet { get { return mIsPuppet; } set { mIsPuppet = value; } }
        /** 是否已死亡 */
        public bool IsDead { get { return mIsDead; } }
        /** 死亡或复活中 */
        public bool IsDyingOrReviving { get { return mDieNReviveHandler.IsDyingOrReviving; } }
        /** 击杀掉落正在播放 */
        public bool IsKilledLooting { get { return mKilledLootHandler.IsKilledLooting; } }

        /** 构建配置数据 */
        private CardConfig BuildCardConfig(GameObject go, UnitData unitData)
        {
            // A prefab without card_config only logs a message and gets a CardConfig with a 0
            // offset and null sound entries, instead of failing.
            card_config cfg = go.GetComponent<card_config>();
            if (null == cfg)
            {
                Debugger.Log("卡牌配置脚本不存在，预制体：" + go.name);
                return new CardConfig(0, null, null);
            }
            return new CardConfig(cfg.small_boss_avatar_offset_v, cfg.se_spell_charge, cfg.se_card_die);
        }

        /** 构建魔法类型 */
        private void BuildManaType()
        {
            // If a unit holds more than one SPELL_MANA spell, dictionary order decides which one
            // wins, since only the first one found is used. Spell ids missing from the table are
            // skipped.
            mMainMana = MANA.MANA_NONE;
            mSecondaryMana = MANA.MANA_NONE;
            if (null != mData.SpellId2Spell)
            {
                foreach (var v in mData.SpellId2Spell)
                {
                    var spell = DbcManager.GetSpell(v.Key);
                    if (null != spell && spell.spell_type == SPELL_TYPE.SPELL_MANA)
                    {
                        mMainMana = spell.main_mana;
                        mSecondaryMana = spell.secondary_mana;
                        break;
                    }
                }
            }
        }

        /** 构建技能 */
        private void BuildSpell()
        {
            // Copies level, mana, max mana and max cooldown from each UnitData entry. Cooldown is
            // not set here; only a later AttrUpdate sets it.
            if (null != mData.SpellId2Spell)
            {
                foreach (var v in mData.SpellId2Spell)
                {
                    var spell = DbcManager.GetSpell(v.Key);
                    // Spells missing from the table still get an entry, typed SPELL_NONE.
                    SPELL_TYPE type = null != spell ? spell.spell_type : SPELL_TYPE.SPELL_NONE;
                    mSpellId2Spell.Add(v.Key, new UnitSpell { Type = type, Id = v.Key, Level = v.Value.Level, Mana = v.Value.Mana, MaxMana = v.Value.MaxMana, MaxCooldown = v.Value.MaxCooldown });
                }
            }
        }

        /** 某属性更新（不是添加或减少值）*/
        public void AttrUpdate(UnitUpdate update)
        {
            // A value of -1 marks a field as unchanged, and values equal to the current ones are
            // skipped too, so the card only hears about real changes. HpUpdate gets the old HP,
            // the new HP and the current max, while a max change passes the same HP twice with the
            // new max. For example, Hp 80→60 with MaxHp 100 calls HpUpdate(80, 60, 100).
            if (update.Hp != -1 && mAttr.Hp != update.Hp)
            {
                mCard.HpUpdate(mAttr.Hp, update.Hp, mAttr.MaxHp);
                mAttr.Hp = update.Hp;
            }
            if (update.MaxHp != -1 && mAttr.MaxHp != update.MaxHp)
            {
                mCard.HpUpdate(mAttr.Hp, mAttr.Hp, update.MaxHp);
                mAttr.MaxHp = update.MaxHp;
            }
            if (update.Step != -1 && mAttr.Step != update.Step)
            {
                // Step is stored before the card is told. The card gets the new value as an
                // argument either way.
                mAttr.Step = update.Step;
                mCard.ActionUpdate(update.Step);
            }
            if (null != update.SpellUpdateList)
            {
                for (int i = 0; i < update.SpellUpdateList.Count; ++i)
                {
                    UnitSpell spell;
                    mSpellId2Spell.TryGetValue(update.SpellUpdateList[i].Id, out spell);
                    // UnitSpell is a reference type, so these assignments change the dictionary
                    // entry itself. Mana changes reach the card only for the SPELL_MANA spell;
                    // other spells just store the value.
                    if(update.SpellUpdateList[i].Mana != -1 && spell.Mana != update.SpellUpdateList[i].Mana)
                    {
                        spell.Mana = update.SpellUpdateList[i].Mana;
                        if (spell.Type == SPELL_TYPE.SPELL_MANA)
                        {
                            mCard.ManaUpdate(spell.Mana, spell.MaxMana);
                        }
                    }
                    // A given cooldown is stored even when it equals the current one, and nothing
                    // is sent to the card.
                    if(update.SpellUpdateList[i].Cooldown != -1)
                    {
                        spell.Cooldown = update.SpellUpdateList[i].Cooldown;
                    }
                }
            }
            if (null != update.BuffList)
            {
                // A non-null BuffList replaces the whole list, so an empty list clears all buffs.
                // The items are copied into mBuffList, so later additions to update.BuffList don't
                // reach it.
                mBuffList.Clear();
                mBuffList.AddRange(update.BuffList);
                mCard.BuffUpdate(update.BuffList);
            }
            if (null != update.Dead)
            {
                // IsDead changes here at once. IsDyingOrReviving is reported by the die/revive
                // handler instead. A death passes the kill loot to that handler, and a revive only
                // starts the revive handling.
                if (update.Dead.IsDead)
                {
                    mIsDead = true;
                    mDieNReviveHandler.Dead(update.KilledLoot);
                }
                else
                {
                    mIsDead = false;
                    mDieNReviveHandler.Revive();
                }
            }
            // Removals are applied before additions, so one update can remove and re-add the same
            // id, which leaves a fresh entry with default values. Unknown ids only log an error.
            // The card refreshes its spell display once per list, even when nothing changed.
            if (null != update.RemoveSpellIdList)
            {
                for (int i = 0; i < update.RemoveSpellIdList.Count; ++i)
                {
                    if (mSpellId2Spell.ContainsKey(update.RemoveSpellIdList[i]))
                    {
                        mSpellId2Spell.Remove(update.RemoveSpellIdList[i]);
                    }
                    else
                    {
                        Debugger.LogError("移除技能不存在，技能Id：" + update.RemoveSpellIdList[i]);
                    }
                }
                mCard.BattleSpellUpdate();
            }
            if (null != update.AddSpellIdList)
            {
                for (int i = 0; i < update.AddSpellIdList.Count; ++i)
                {
                    if (!mSpellId2Spell.ContainsKey(update.AddSpellIdList[i]))
                    {
                        var spell = DbcManager.GetSpell(update.AddSpellIdList[i]);
                        SPELL_TYPE type = null != spell ? spell.spell_type : SPELL_TYPE.SPELL_NONE;
                        // An added spell carries only its type and id. Level, mana and the other
                        // fields keep their defaults until a later update sets Mana or Cooldown.
                        mSpellId2Spell.Add(update.AddSpellIdList[i], new UnitSpell { Type = type, Id = update.AddSpellIdList[i]});
                    }
                    else
                    {
                        Debugger.LogError("添加技能已存在，技能Id：" + update.AddSpellIdList[i]);
                    }
                }
                mCard.BattleSpellUpdate();
            }
        }

        /** 取指定技能 */
        public UnitSpell GetSpell(int spellId)
        {
            // Returns null for an id the unit doesn't hold.
            UnitSpell spell;
            mSpellId2Spell.TryGetValue(spellId, out spell);
            return spell;
        }

        /** 取魔法技能 */
        public UnitSpell GetManaSpell()
        {
            // Returns the first SPELL_MANA entry in dictionary order, or null when there is none,
            // for example after an update removed the mana spell.
            foreach (var v in mSpellId2Spell)
            {
                UnitSpell spell = v.Value;
                if (spell.Type == SPELL_TYPE.SPELL_MANA)
                {
                    return spell;
                }
            }
            return null;
        }

        /** 取出战斗技能 */
        public List<UnitSpell> GetBattleSpell()
        {
            // Builds a new list on each call. The entries in it are the unit's own UnitSpell
            // objects, so changing them changes the unit's spells.
            List<UnitSpell> list = new List<UnitSpell>();
            foreach (var v in mSpellId2Spell)
            {
                UnitSpell spell = v.Value;
                garravex.Spell dbcSpell = DbcManager.GetSpell(spell.Id);
                // A held spell id missing from the table is not shown.
                if(null != dbcSpell && dbcSpell.show_on_card)
                {
                    list.Add(spell);
                }
            }
            return list;
        }

        /** 被击中 */
        public void Hitted()
        {
            mMotionHitted.Start();
        }
        /** 伤害 */
        public void Damage(SPELL_DAMAGE_TYPE type, int value)
        {
            mDamageCategoryHandler.Damage(type, value);
        }
        /** 治疗 */
        public void Heal(int value)
        {
            mDamageCategoryHandler.Heal(value);
        }
        /** 汲取 */
        public void Leech(int value)
        {
            mDamageCategoryHandler.Leech(value);
        }
        /** 回血 */
        public void Hot(int value)
        {
            mDamageCategoryHandler.Hot(value);
        }
        /** 反射 */
        public void Reflect(int value)
        {
            mDamageCategoryHandler.Reflect(value);
        }
        /** 伤害结果类型 */
        public void DamageResult(SPELL_DAMAGE_TYPE type)
        {
            mDamageResultHandler.Add(type);
        }
        /** 施法（在施法过程中发起调用）*/
        public void CastSpell(int spellId)
        {
            if (Data.BattleDataMgr.Data.BattleType != BATTLE_TYPE.PVE_WORLD_BOSS)  // 世界BOSS战技能特效不播放，严重卡
            {
                mCastSpellCategoryHandler.CastSpell(spellId);
            }
        }
        /** 触发（在触发施法结束时调用）*/
        public void TriggerSpell(int spellId, TriggerCast.StackInfo stackCount)
        {
            // Unlike CastSpell, triggered spells are passed on in every battle type, world boss
            // battles included.
            mCastSpellCategoryHandler.TriggerSpell(spellId, stackCount);
        }
        /** 触发合成技能 */
        public void TriggerRunePrefix(RUNE_PREFIX type)
        {
            mCastSpellCategoryHandler.TriggerRunePrefix(type);
        }
        /** 挂载Buff */
        public void MountBuff(BUFF_TYPE type)
        {
            mBuffCategoryHandler.MountBuff(type);
        }
        /** 抵抗 */
        public void EffectResist(BUFF_RESIST_TYPE type)
        {
            mBuffCategoryHandler.EffectResist(type);
        }
        /** 反击 */
        public void Counter()
        {
            mBuffCategoryHandler.Counter();
        }
        /** 费用获得 */
        public void GainStep()
        {
            mBuffCategoryHandler.GainStep();
        }
        /** 费用失去 */
        public void LostStep()
        {
            mBuffCategoryHandler.LostStep();
        }
        /** 费魔获得 */
        public void GainMana()
        {
            mBuffCategoryHandler.GainMana();
        }
        /** 费魔失去 */
        public void LostMana()
        {
            mBuffCategoryHandler.LostMana();
        }
        /** HP治疗免疫 */
        public void HealPrevent()
        {
            mBuffCategoryHandler.HealPrevent();
        }
        /** HP回血免疫 */
        public void HotPrevent()
        {
            mBuffCategoryHandler.HotPrevent();
        }
        /** 炸弹免疫 */
        public void BombRisist()
        {
            mBuffCategoryHandler.BombRisist();
        }
        /** 行动力 */
        public void GainTurn()
        {
            mBuffCategoryHandler.GainTurn();
        }
        /** 保留生命 */
        public void Endure()
        {
            mBuffCategoryHandler.Endure();
        }
        /** 无视护防 */
        public void IgnoreDefense()
        {
            mBuffCategoryHandler.IgnoreDefense();
        }
        /** 引爆 */
        public void Bomb(int value)
        {
            mBombCategoryHandler.Bomb(value);
        }
        /** 腐蚀 */
        public void Dot(int value)
        {
            mBombCategoryHandler.Dot(value);
        }
        /** 死亡奖励 */
        public void Killed(KilledLoot loot)
        {
            mKilledLootHandler.Add(loot);
        }

        /** 一帧处理 */
        public void FrameProcess()
        {
            // Ticks every handler once per call in a fixed order, effects first and kill loot
            // last. Loot added through Killed therefore starts no earlier than the
            // KilledLootHandler tick here.
            mEffectManager.FrameProcess();
            mDieNReviveHandler.FrameProcess();
            mDamageCategoryHandler.FrameProcess();
            mDamageResultHandler.FrameProcess();
            mCastSpellCategoryHandler.FrameProcess();
            mBuffCategoryHandler.FrameProcess();
            mBombCategoryHandler.FrameProcess();
            mKilledLootHandler.FrameProcess();
        }
    }

    /** 战斗效果 */
    public abstract class BattleEffect
    {
        /** 特效 */
        protected Transform mEffect;
        /** 粒子特效集合（可将动画播放速度同步）*/
        protected ParticleSystem[] mParticleEffects;
        /** 是否已完成 */
        protected bool mIsCompleted;

        /// <summary>
        /// A null effect only logs an error and leaves both mEffect and mParticleEffects null. An
        /// effect without any ParticleSystem still sets mEffect, so End can destroy it, but it
        /// skips the speed setup.
        /// </summary>
        public BattleEffect(GameObject effect)
        {
            if (null == effect)
            {
                Debugger.LogError("特效不存在");
                return;
            }
            mEffect = effect.transform;
            // Passing true also collects systems on inactive children, together with any on the
            // root itself.
            mParticleEffects = mEffect.GetComponentsInChildren<ParticleSystem>(true);
            if (mParticleEffects.Length == 0)
            {
                Debugger.LogError("特效预制体未挂载[ParticleSystem]组件：" + mEffect.name);
                return;
            }
            SetEffectSpeed();
        }

        /** 是否完成 */
        public bool IsCompleted { get { return mIsCompleted; } }

        /** 设定特效速度 */
        private void SetEffectSpeed()
        {
            // A multiplier of exactly 1 leaves the prefab's speeds as they are. Otherwise each
            // system with emission enabled takes the multiplier as its simulation speed, so at 2
            // those particles play twice as fast. Systems with emission disabled keep their speed.
            float multiplier = common.Logic.GetBattleSpeedMultiplier();
            if (multiplier.Equals(1))
            {
                return;
            }
            for (int i = 0; i < mParticleEffects.Length; ++i)
            {
                if (!mParticleEffects[i].emission.enabled)
                {
                    continue;
                }
                // MainModule is a struct view onto its particle system, so setting simulationSpeed
                // on this copy still changes the system.
                ParticleSystem.MainModule main = mParticleEffects[i].main;
                main.simulationSpeed = multiplier;
            }
        }

        /// 结束
        public void End()
        {
            // The completed check makes End take effect once: the object is destroyed and OnEnd
            // called a single time, even if both a subclass's OnFrame and EffectManager.Stop end
            // the effect.
            if (mIsCompleted)
            {
                return;
            }
            mIsCompleted = true;
            if (null != mEffect)
            {
                // Unity defers the actual destroy to later in the frame. mEffect is cleared now so
                // that nothing here touches the object again.
                UnityEngine.Object.Destroy(mEffect.gameObject);
                mEffect = null;
            }
            OnEnd();
        }

        /// 一帧
        public void FrameProcess()
        {
            if (mIsCompleted)
            {
                return;
            }
            OnFrame();
        }

        /** 该效果的一帧 */
        protected abstract void OnFrame();

        /** 该效果的结束 */
        protected abstract void OnEnd();
    }

    // 特效管理器
    public class EffectManager
    {
        /// 特效管理器
        public EffectManager()
        {

        }

        // 特效列表
        private List<BattleEffect> mEffectList = new List<BattleEffect>();

        /// <summary>
        /// True only when no effect is tracked. Finished effects leave the list during
        /// FrameProcess.
        /// </summary>
        public bool IsCompleted()
        {
            return mEffectList.Count == 0;
        }

        /// 停止
        public void Stop()
        {
            // Ends every tracked effect at once, whatever its progress, destroying each object,
            // and then empties the list.
            for (int i = 0; i < mEffectList.Count; ++i)
            {
                mEffectList[i].End();
                mEffectList[i] = null;
            }
            mEffectList.Clear();
        }

        /// 添加常规特效
        public void AddNormalEffect(GameObject effectPrefab, Transform parent, Vector3 position)
        {
            // The builder's result is added only when it is not null, so a failed build leaves the
            // list unchanged. The same holds for the two move variants below.
            BattleEffect effect = common.Logic.BuildBattleNormalEffect(effectPrefab, parent, position);
            if (null != effect)
            {
                mEffectList.Add(effect);
            }
        }

        /// 添加移动特效
        public void AddMoveLocationEffect(GameObject effectPrefab, Transform parent, Vector3 position, Vector3 rotation, Vector3 worldTo, int speed, int speedIncrement)
        {
            BattleEffect effect = common.Logic.BuildBattleMoveLocationEffect(effectPrefab, parent, position, rotation, worldTo, speed, speedIncrement);
            if (null != effect)
            {
                mEffectList.Add(effect);
            }
        }

        /** 添加贝塞尔曲线移动的特效 */
        public void AddMoveBezierEffect(GameObject effectPrefab, Transform parent, Vector3 position, Vector3 worldTo, int speed, int speedIncrement, int startDistPercent, float startAngle)
        {
            BattleEffect effect = common.Logic.BuildBattleMoveBezierEffect(effectPrefab, parent, position, worldTo, speed, speedIncrement, startDistPercent, startAngle);
            if (null != effect)
            {
                mEffectList.Add(effect);
            }
        }

        /// 一帧
        public void FrameProcess()
        {
            // Effects that complete during their own OnFrame are removed in the same pass.
            // Stepping i back after RemoveAt keeps the following effect from being skipped.
            for (int i = 0; i < mEffectList.Count; ++i)
            {
                mEffectList[i].FrameProcess();
                if (mEffectList[i].IsCompleted)
                {
                    mEffectList[i] = null;
                    mEffectList.RemoveAt(i);
                    --i;
                }
            }
        }
    }

    /** 移动效果（贝塞尔曲线）*/
    public class MoveBezierEffect : BattleEffect
    {
        /** 移动 */
        private MoveBezier mMove;

        /** 构造 */
        public MoveBezierEffect(GameObject effect, Vector3 worldTo, int speed, int speedIncrement, int startDistPercent, float startAngle) : base(effect)
        {
            // The target is converted from world space to the effect's local space through
            // GameUI.Camera. The speed increment and start distance come in as integer
            // ten-thousandths, so 2500 becomes 0.25.
            if (null != effect)
            {
                mMove = new MoveBezier(effect.transform);
                mMove.LocalFrom = effect.transform.localPosition;
                mMove.LocalTo = common.Logic.GetLocalPointByWorld(effect.transform, worldTo, GameUI.Camera);
                mMove.Speed = speed;
                mMove.SpeedMultiplier = common.Logic.GetBattleSpeedMultiplier();
                mMove.SpeedIncrement = (float)(speedIncrement / 10000d);
                mMove.StartDistPercent = (float)(startDistPercent / 10000d);
                mMove.StartAngle = startAngle;
                mMove.Start();
            }
        }

        protected override void OnEnd()
        {
            mMove = null;
        }

        protected override void OnFrame()
        {
            // Without a move, as happens when the effect object was null, the effect ends on its
            // first frame.
            if (null == mMove)
            {
                this.End();
                return;
            }
            mMove.FrameProcess();
            if (mMove.IsCompleted)
            {
                this.End();
            }
        }
    }

    /** 移动特效 */
    public class MoveLocationEffect : BattleEffect
    {
        /** 移动 */
        private MoveLocation mMove;

        /** 构造 */
        public MoveLocationEffect(GameObject effect, Vector3 worldTo, int speed, int speedIncrement) : base(effect)
        {
            // Uses the same setup as the Bezier version but without start distance and angle; a
            // speedIncrement of 500 becomes 0.05.
            if (null != effect)
            {
                mMove = new MoveLocation(effect.transform);
                mMove.LocalFrom = effect.transform.localPosition;
                mMove.LocalTo = common.Logic.GetLocalPointByWorld(effect.transform, worldTo, GameUI.Camera);
                mMove.Speed = speed;
                mMove.SpeedMultiplier = common.Logic.GetBattleSpeedMultiplier();
                mMove.SpeedIncrement = (float)(speedIncrement / 10000d);
                mMove.Start();
            }
        }

        protected override void OnEnd()
        {
            mMove = null;
        }

        protected override void OnFrame()
        {
            if(null == mMove)
            {
                this.End();
                return;
            }
            mMove.FrameProcess();
            if (mMove.IsCompleted)
            {
                this.End();
            }
        }
    }

    /** 常规特效 */
    public class NormalEffect : BattleEffect
    {
        /** 结束时间 */
        private float mEndTime;

        /** 构造 */
        public NormalEffect(GameObject effect) : base(effect)
        {
            // The end time is the longest particle duration divided by the battle speed
            // multiplier, so 3 s at multiplier 1.5 ends 2 s after creation. A null effect leaves
            // mEndTime at 0, and no usable particles gives a duration of 0; in both cases the
            // effect ends on its first frame.
            if(null != effect)
            {
                mEndTime = Time.time + GetEffectDuration() / common.Logic.GetBattleSpeedMultiplier();
            }
        }

        /** 取粒子特效时长 */
        private float GetEffectDuration()
        {
            // For each system, takes the larger of its duration and its start lifetime multiplier,
            // so a duration of 1 with a lifetime of 2 counts as 2. Returns the largest value over
            // all systems. Systems with emission disabled or with looping on are logged and left
            // out, so an effect whose systems all loop gets 0.
            float curDuration;
            float duration = 0;
            for (int i = 0; i < mParticleEffects.Length; ++i)
            {
                if (!mParticleEffects[i].emission.enabled)
                {
                    Debugger.LogError("发现无法播放的特效：" + mParticleEffects[i].name);
                    continue;
                }
                if(mParticleEffects[i].main.loop)
                {
                    Debugger.LogError("发现循环特效：" + mParticleEffects[i].name);
                    continue;
                }
                curDuration = Mathf.Max(mParticleEffects[i].main.duration, mParticleEffects[i].main.startLifetimeMultiplier);
                if (curDuration > duration)
                {
                    duration = curDuration;
                }
            }
            return duration;
        }

        protected override void OnEnd()
        {

        }

        protected override void OnFrame()
        {
            if (Time.time >= mEndTime)
            {
                this.End();
            }
        }
    }
}
