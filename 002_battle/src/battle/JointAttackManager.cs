/*
 * Entry point for a unit's spell cast. It triggers the caster's counter and cast reactions,
 * resolves the spell's config for the caster's school, and builds the presentation processes for
 * the config's attack type. Each chosen process is started and kept in mPlayList; OnFrame advances
 * them in parallel and ends once all are complete. When no usable config exists, only
 * SpellHitProcessor instances run, so hits are still applied without config-driven visuals.
 */
using System.Collections.Generic;
using garravex;
using UnityEngine;

namespace battle
{
    /// <summary>
    /// 合体技能管理器
    /// </summary>
    public class JointAttackManager : SpellProcess
    {
        private SpellCast mSpellCast;
        private SpellCastInfo mCastInfo;

        /// <summary>
        /// Processes started by this manager that are still running.
        /// </summary>
        private List<SpellProcess> mPlayList = new List<SpellProcess>();

        public JointAttackManager(Unit caster, SpellCast spellCast, SpellCastInfo castInfo) : base (caster)
        {
            mSpellCast = spellCast;
            mCastInfo = castInfo;
        }

        protected override void OnStart()
        {
            // Runs before the config lookup, so the caster's counter and cast reactions play even
            // when the config is missing.
            CastSpellFlutter();

            SpellConfig spellConfig = null;
             // Configs are stored first by spell id and then by school.
             Dictionary<commdef.SCHOOL, SpellConfig> configList;
            // Without a CardConfig on the caster the lookup is skipped and spellConfig stays null,
            // which leads to the fallback below.
            if(mCaster.CardConfig != null && Data.BattleDataMgr.SpellId2Config.TryGetValue(mCastInfo.SpellId, out configList))
            {
                // The school comes from the card template looked up by TemplateId. A spell with no
                // entry for that school also leaves spellConfig null.
                Card card = DbcManager.GetCard(mCaster.UnitData.TemplateId);
                configList.TryGetValue(card.school, out spellConfig);
            }

            // An unknown attack type takes the same fallback as a missing config.
            if(spellConfig == null || spellConfig.AttackType == AttackType.unknow)
            {
                Debugger.LogFormat("技能配置不存在，卡牌template id：{0}，技能id：{1}", mCaster.UnitData.TemplateId, mCastInfo.SpellId);
                // A null ShootList here leaves mPlayList empty, so the manager ends on its first
                // frame.
                if(mCastInfo.ShootList != null)
                {
                    for (int i = 0; i < mCastInfo.ShootList.Count; i++)
                    {
                        SpellShoot spellShoot = mCastInfo.ShootList[i];
                        SpellHitProcessor spellHitProcessor = new SpellHitProcessor(mCaster, spellShoot, mSpellCast);
                        spellHitProcessor.Start();
                        mPlayList.Add(spellHitProcessor);
                    }
                }
                // Returning skips BuildSpellProcess, so no type-specific manager runs.
                return;
            }
            BuildSpellProcess(spellConfig);
        }

        protected override void OnEnd()
        {
         
        }

        protected override void OnFrame()
        {
            // Stepping i back after RemoveAt keeps the following element from being skipped this
            // frame.
            for (int i = 0; i < mPlayList.Count; i++)
            {
                mPlayList[i].FrameProcess();
                if (mPlayList[i].IsCompleted)
                {
                    mPlayList.RemoveAt(i);
                    --i;
                }
            }

            if (mPlayList.Count == 0)
                End();
        }

        /// <summary>
        /// Reached only with a non-null spellConfig whose AttackType is not unknow.
        /// </summary>
        private void BuildSpellProcess(SpellConfig spellConfig)
        {
            Debugger.LogFormat("释放技能：{0}，攻击类型：{1}，施法效果：{2}，命中效果：{3}", mCastInfo.SpellId, spellConfig.AttackType, spellConfig.EffectCast, spellConfig.EffectHit);

            // 按照技能配置，区分施法处理器
            List<SpellProcess> spellProcesses = new List<SpellProcess>();
            // Each non-matrix attack type maps to one manager that needs ShootList; when ShootList
            // is null, an error is logged and nothing is added. Matrix data is ignored for these
            // types: its presence is logged as an error for strike, strike_enemy_center and
            // missile, and as a plain log for the effect types.
            switch (spellConfig.AttackType) 
            {
                case AttackType.strike:
                    if (mCastInfo.ShootList == null)
                        Debugger.LogErrorFormat("出手数据为空，攻击类型：strike，卡牌template id：{0}，技能id：{1}", mCaster.UnitData.TemplateId, mCastInfo.SpellId);
                    else
                        spellProcesses.Add(new StrikeIndividualManager(mCaster, mSpellCast, mCastInfo, spellConfig));
                    if (mCastInfo.MatrixList != null)
                        Debugger.LogErrorFormat("控盘数据不为空，攻击类型：strike，卡牌template id：{0}，技能id：{1}", mCaster.UnitData.TemplateId, mCastInfo.SpellId);
                    break;
                case AttackType.strike_enemy_center:
                    if (mCastInfo.ShootList == null)
                        Debugger.LogErrorFormat("出手数据为空，攻击类型：strike_enemy_center，卡牌template id：{0}，技能id：{1}", mCaster.UnitData.TemplateId, mCastInfo.SpellId);
                    else
                        spellProcesses.Add(new StrikeCenterManager(mCaster, mSpellCast, mCastInfo, spellConfig));
                    if (mCastInfo.MatrixList != null)
                        Debugger.LogErrorFormat("控盘数据不为空，攻击类型：strike_enemy_center，卡牌template id：{0}，技能id：{1}", mCaster.UnitData.TemplateId, mCastInfo.SpellId);
                    break;
                case AttackType.missile:
                    if (mCastInfo.ShootList == null)
                        Debugger.LogErrorFormat("出手数据为空，攻击类型：missile，卡牌template id：{0}，技能id：{1}", mCaster.UnitData.TemplateId, mCastInfo.SpellId);
                    else
                        spellProcesses.Add(new MissileIndividualManager(mCaster, mSpellCast, mCastInfo, spellConfig));
                    if (mCastInfo.MatrixList != null)
                        Debugger.LogErrorFormat("控盘数据不为空，攻击类型：missile，卡牌template id：{0}，技能id：{1}", mCaster.UnitData.TemplateId, mCastInfo.SpellId);
                    break;
                case AttackType.effect_ally:
                    if (mCastInfo.ShootList == null)
                        Debugger.LogErrorFormat("出手数据为空，攻击类型：effect_ally，卡牌template id：{0}，技能id：{1}", mCaster.UnitData.TemplateId, mCastInfo.SpellId);
                    else
                        spellProcesses.Add(new AllyIndividualEffectManager(mCaster, mSpellCast, mCastInfo, spellConfig));
                    if (mCastInfo.MatrixList != null)
                        Debugger.LogFormat("控盘数据不为空，攻击类型：effect_ally，卡牌template id：{0}，技能id：{1}", mCaster.UnitData.TemplateId, mCastInfo.SpellId);
                    break;
                case AttackType.effect_enemy:
                    if (mCastInfo.ShootList == null)
                        Debugger.LogErrorFormat("出手数据为空，攻击类型：effect_enemy，卡牌template id：{0}，技能id：{1}", mCaster.UnitData.TemplateId, mCastInfo.SpellId);
                    else
                        spellProcesses.Add(new EnemyIndividualEffectManager(mCaster, mSpellCast, mCastInfo, spellConfig));
                    if (mCastInfo.MatrixList != null)
                        Debugger.LogFormat("控盘数据不为空，攻击类型：effect_enemy，卡牌template id：{0}，技能id：{1}", mCaster.UnitData.TemplateId, mCastInfo.SpellId);
                    break;
                case AttackType.effect_enemy_center:
                    if (mCastInfo.ShootList == null)
                        Debugger.LogErrorFormat("出手数据为空，攻击类型：effect_enemy_center，卡牌template id：{0}，技能id：{1}", mCaster.UnitData.TemplateId, mCastInfo.SpellId);
                    else
                        spellProcesses.Add(new EnemyCenterEffectManager(mCaster, mSpellCast, mCastInfo, spellConfig));
                    if (mCastInfo.MatrixList != null)
                        Debugger.LogFormat("控盘数据不为空，攻击类型：effect_enemy_center，卡牌template id：{0}，技能id：{1}", mCaster.UnitData.TemplateId, mCastInfo.SpellId);
                    break;
                // This case always adds a SpellMatrixManager. When MatrixList is null, each shoot
                // also gets a SpellHitProcessor that runs alongside it.
                case AttackType.matrix:
                    if (mCastInfo.MatrixList == null)
                    {
                        if (mCastInfo.ShootList != null)
                        {
                            for (int i = 0; i < mCastInfo.ShootList.Count; i++)
                            {
                                SpellShoot spellShoot = mCastInfo.ShootList[i];
                                spellProcesses.Add(new SpellHitProcessor(mCaster, spellShoot, mSpellCast));
                            }
                            Debugger.LogFormat("出手不为空，攻击类型：matrix，卡牌template id：{0}，技能id：{1}", mCaster.UnitData.TemplateId, mCastInfo.SpellId);
                        }
                        Debugger.LogFormat("控盘数据为空，攻击类型：matrix，卡牌template id：{0}，技能id：{1}", mCaster.UnitData.TemplateId, mCastInfo.SpellId);
                    }
                    spellProcesses.Add(new SpellMatrixManager(mCaster, mSpellCast, mCastInfo));
                    break;
            }
            
            // unit释放技能
            for (int i = 0; i < spellProcesses.Count; i++)
            {
                SpellProcess process = spellProcesses[i];
                process.Start();
                mPlayList.Add(process);
            }
        }

        private void CastSpellFlutter()
        {
            // When IsCounter is set, the counter reaction is triggered before the cast.
            if (mCastInfo.IsCounter)
                mCaster.Counter();
            mCaster.CastSpell(mCastInfo.SpellId);
        }
    }
}
