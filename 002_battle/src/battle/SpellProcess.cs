/*
 * Base class for a frame-driven step of spell playback. Callers call Start once, then FrameProcess
 * every frame until IsCompleted is true. Subclasses supply OnStart, OnFrame and OnEnd, and finish
 * themselves by calling End. Composite steps in this folder hold child steps and drive them the
 * same way, either one after another or side by side. Two helpers move the caster card's parent
 * transform so it draws above other cards, and put it back afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
namespace battle
{
    /// <summary>
    /// 技能流程基类
    /// </summary>
    public abstract class SpellProcess
    {
        protected Unit mCaster;
        /// <summary>
        /// Cleared by Start and set by End; once it is set, FrameProcess no longer calls OnFrame.
        /// </summary>
        protected bool mIsCompleted;
        public bool IsCompleted
        {
            get
            {
                return mIsCompleted;
            }
        }

        public SpellProcess(Unit caster)
        {
            mCaster = caster;
        }

        public void Start()
        {
            Debugger.Log("当前技能流程：" + GetType());
            // Clearing the flag here lets an instance be started again after it has ended.
            mIsCompleted = false;
            OnStart();
        }

        public void End()
        {
            // The flag is set before OnEnd runs, so code called from OnEnd already sees this step
            // as completed.
            mIsCompleted = true;
            OnEnd();
        }

        public void FrameProcess()
        {
            if (mIsCompleted)
            {
                return;
            }
            OnFrame();
        }

        protected abstract void OnStart();

        protected abstract void OnEnd();

        protected abstract void OnFrame();

        /// <summary>
        /// 置顶显示技能释放人(每释放一次技能只能提升一次优先级)
        /// </summary>
        /// <param name="siblingType"></param>
        protected void SetCasterAsLastSibling(CardSiblingType siblingType)
        {
            List<Unit> targetList;
            switch (siblingType)
            {
                case CardSiblingType.own_side_last_sibling:
                    // Own side means the caster's camp, chosen by IsAlly.
                    targetList = mCaster.IsAlly ? mCaster.Battle.GetAllyUnit() :
                        mCaster.Battle.GetEnemyUnit();
                    break;
                case CardSiblingType.another_side_last_sibling:
                    targetList = mCaster.IsAlly ? mCaster.Battle.GetEnemyUnit() :
                        mCaster.Battle.GetAllyUnit();
                    break;
                case CardSiblingType.both_side_last_sibling:
                    targetList = mCaster.Battle.UnitList;
                    break;
                default:
                    // An unknown siblingType returns before any order is changed.
                    return;
            }

            // Moves the caster's parent up to the highest sibling index found among the chosen
            // units, so it renders after them. For example, a caster at 1 with targets at 3 and 5
            // is moved to 3, then to 5.
            var casterIndex = mCaster.Card.transform.parent.GetSiblingIndex();
            for (int i = 0; i < targetList.Count; i++)
            {
                var targetIndex = targetList[i].Card.transform.parent.GetSiblingIndex();
                if (casterIndex < targetIndex)
                {
                    mCaster.Card.transform.parent.SetSiblingIndex(targetIndex);
                    casterIndex = targetIndex;
                }
            }
        }

        /// <summary>
        /// 还原提升显示优先级的卡牌排序
        /// </summary>
        protected void RestoreCasterSibling()
        {
            // Reads the index stored on the parent's CardRuntimeConfig; with no such component the
            // order stays as it is.
            var config = mCaster.Card.transform.parent.GetComponent<CardRuntimeConfig>();
            if (null != config)
            {
                mCaster.Card.transform.parent.SetSiblingIndex(config.SiblingIndex);
            }
        }
    }
}
