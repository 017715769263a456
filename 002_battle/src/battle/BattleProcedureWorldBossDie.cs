/*
 * Plays the world boss death animation and sound, waits for the clip's length, then moves to
 * settling with a best time of 0.
 */
using commdef;
using static Data;
using UnityEngine;

namespace battle
{
    public class BattleProcedureWorldBossDie : BattleProcedure
    {
        private float mEndTime;

        public BattleProcedureWorldBossDie(Battle battle)
            : base(battle)
        {
        }

        protected override void OnBegin()
        {
            // GetWorldBossUnit supplies the unit whose animator both the length lookup and Play
            // use.
            Unit bossUnit = mBattle.GetWorldBossUnit();
            //播放动画
            mEndTime = Time.time + common.Logic.GetAnimationLength(bossUnit.Card.AnimatorCtrl, "world_boss_die");
            bossUnit.Card.AnimatorCtrl.Play("world_boss_die", 0, 0f);
            //播报音效
            SeManager.Play(BattleDataMgr.Config.SeWorldBossDie);
        }

        protected override void OnStop()
        {
        }

        protected override void OnUpdate()
        {
            if (Time.time >= mEndTime)
            {
                // The best time is passed as 0 because world boss battles have no best-time
                // record.
                mBattle.SwitchProcedure(new BattleProcedureSettling(mBattle, 0));
            }
        }
    }
}
