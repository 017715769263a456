/*
 * Base for focus-target logic: subclasses set BattleDataMgr.FocusTargetId in OnFrame, and
 * FrameProcess then keeps a single marker effect in step with it. mFocusTargetId remembers which
 * id the marker was built for, so the marker is rebuilt only when the shared id changes and is
 * removed when the id becomes 0.
 */
using UnityEngine;

namespace battle
{
    /// <summary>
    /// 集火处理
    /// </summary>
    public abstract class FocusTargetHandler
    {
        protected Battle mBattle;
        protected GameObject mFocusEffect;

        private int mFocusTargetId;

        protected abstract void OnStart();

        protected abstract void OnFrame();

        public FocusTargetHandler(Battle battle)
        {
            mBattle = battle;
        }

        public void Start()
        {
            OnStart();
        }

        protected void BuildFocusEffect(Vector3 position)
        {
            if (null == Data.BattleDataMgr.Config.EffectFocusTarget)
            {
                Debugger.LogError("集火目标特效预制体未挂载");
                return;
            }

            mFocusEffect = Object.Instantiate(Data.BattleDataMgr.Config.EffectFocusTarget);
            mFocusEffect.transform.SetParent(mBattle.BattleUI.FocusTargetEffectLayer);
            mFocusEffect.transform.localScale = Vector3.one;

            mFocusEffect.transform.position = position;
        }

        protected void DestroyFocusEffect()
        {
            mFocusTargetId = 0;
            if (null != mFocusEffect)
            {
                Object.Destroy(mFocusEffect);
                mFocusEffect = null;
            }
        }

        public void FrameProcess()
        {
            // Runs first, so a target the subclass chooses or clears this frame takes effect at
            // once.
            OnFrame();

            if (Data.BattleDataMgr.FocusTargetId == 0)
            {
                DestroyFocusEffect();
            }
            else if (mFocusTargetId != Data.BattleDataMgr.FocusTargetId)
            {
                DestroyFocusEffect();

                mFocusTargetId = Data.BattleDataMgr.FocusTargetId;

                var unit = mBattle.GetUnit(mFocusTargetId);
                // If the unit is not found, the id is still recorded, so no marker appears and
                // none is retried until the id changes.
                if (unit != null)
                {
                     BuildFocusEffect(unit.Card.transform.parent.position);
                }
            }
        }
    }
}
