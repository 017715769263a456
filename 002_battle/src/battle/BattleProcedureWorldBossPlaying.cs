/*
 * Replays the allies' attacks on the world boss as a looping set of spell processes. This
 * continues until the player skips or the configured duration runs out, and then the step moves to
 * the boss death step. Each ally with spells gets one SpellProcessWorldBoss aimed at the boss.
 * Finished processes restart until skip is set, after which each is removed once it completes. The
 * skip button appears after a configured wait and is hidden when the step stops.
 */
using commdef;
using common;
using static Data;
using System.Collections.Generic;
using UnityEngine;

namespace battle
{
    public class BattleProcedureWorldBossPlaying : BattleProcedure
    {
        /// <summary>
        /// mShowSkip makes the button appear only once. mSkip is set by either a click or the time
        /// limit.
        /// </summary>
        private bool mShowSkip;
        private bool mSkip;
        /// <summary>
        /// Tick count in milliseconds when the step began, measured against with Utility.IsTimeUp.
        /// </summary>
        private int mStartTicks;
        private List<SpellProcess> mPlayList = new List<SpellProcess>();

        public BattleProcedureWorldBossPlaying(Battle battle)
            : base(battle)
        {
        }

        protected override void OnBegin()
        {
            mStartTicks = System.Environment.TickCount;
            // The listener added here is removed either in OnSkipClick or in OnStop.
            mBattle.BattleUI.SkipBtn.onClick.AddListener(OnSkipClick);

            Unit bossUnit = mBattle.GetWorldBossUnit();
            BuildPlayList(bossUnit.UnitData.UnitId);
            // The boss hit animation is started once here, not for each spell.
            bossUnit.Card.AnimatorCtrl.Play("world_boss_hitted", 0, 0f);
        }

        protected override void OnStop()
        {
            mBattle.BattleUI.SkipBtn.onClick.RemoveAllListeners();
            mBattle.BattleUI.SkipBtn.gameObject.SetActive(false);
        }

        protected override void OnUpdate()
        {
            //显示跳过按钮
            if (!mShowSkip && Utility.IsTimeUp(System.Environment.TickCount, mStartTicks, BattleDataMgr.Config.WaitSecondBeforeShowWorldBossSkip * 1000))
            {
                // Config seconds are scaled by 1000 to match the millisecond ticks. For example, a
                // wait of 5 shows the button once 5000 ms have passed.
                mShowSkip = true;
                mBattle.BattleUI.SkipBtn.gameObject.SetActive(true);
            }

            //到时间跳过
            if (!mSkip && Utility.IsTimeUp(System.Environment.TickCount, mStartTicks, BattleDataMgr.Config.WorldBossBattleDurationSecond * 1000))
            {
                // The time limit goes through the same handler as the button, so both remove the
                // listener and set mSkip.
                OnSkipClick();
            }

            //播放播放列表
            for (int i = 0; i < mPlayList.Count; i++)
            {
                mPlayList[i].FrameProcess();
                if (mPlayList[i].IsCompleted)
                {
                    //点击跳过，直接杀掉
                    if (mSkip)
                    {
                        // The i-- keeps the loop on the item that shifted into this index after
                        // the removal.
                        mPlayList.RemoveAt(i);
                        i--;
                    }
                    else
                    {
                        // Before a skip, completed processes are restarted, so the list does not
                        // shrink.
                        mPlayList[i].Start();
                    }
                }
            }

            //播放列表空了，即表示动画播放完了，进入boss死亡流程
            if (mPlayList.Count == 0)
            {
                // If no ally had spells, the list is empty from the start and this switch happens
                // on the first update.
                mBattle.SwitchProcedure(new BattleProcedureWorldBossDie(mBattle));
            }
        }

        private void BuildPlayList(int worldBossUnitId)
        {
            for (int i = 0; i < BattleDataMgr.Data.StageUnitDataList.Count; i++)
            {
                List<UnitData> unitDataList = BattleDataMgr.Data.StageUnitDataList[i];
                for (int j = 0; j < unitDataList.Count; j++)
                {
                    if (!unitDataList[j].IsAlly)
                    {
                        continue;
                    }
                    // Allies with no spells are logged and left out of the play list.
                    if (unitDataList[j].SpellId2Spell == null || unitDataList[j].SpellId2Spell.Count == 0)
                    {
                        Debugger.LogError("没有技能，卡牌模板Id：" + unitDataList[j].TemplateId);
                        continue;
                    }

                    // Every spell id the unit has is handed to its process.
                    List<int> useSpellIds = new List<int>();
                    foreach (var kvp in unitDataList[j].SpellId2Spell)
                    {
                        useSpellIds.Add(kvp.Key);
                    }

                    Unit playerUnit = mBattle.GetUnit(unitDataList[j].UnitId);
                    // One cast with a single shoot whose only effect target is the boss unit id.
                    SpellCast sc = new SpellCast() { MainCast = new SpellCastInfo() { CasterId = unitDataList[j].UnitId, ShootList = new List<SpellShoot>() { new SpellShoot() { EffectTargetList = new List<int>() { worldBossUnitId } } } } };
                    SpellProcess spp = new SpellProcessWorldBoss(playerUnit, sc, useSpellIds);
                    // Each process is started here, so it is already running when the first update
                    // calls FrameProcess.
                    spp.Start();
                    mPlayList.Add(spp);
                }
            }
        }

        private void OnSkipClick()
        {
            // After this, later clicks do nothing, and mSkip is never cleared for the rest of the
            // step.
            mBattle.BattleUI.SkipBtn.onClick.RemoveAllListeners();
            mSkip = true;
        }
    }
}
