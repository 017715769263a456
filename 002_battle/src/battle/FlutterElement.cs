/*
 * Base for one floating effect on a unit card. Start instantiates the prefab under the card's
 * flutter layer, sets its Animator to the battle speed, records when the first animation ends, and
 * then lets the subclass fill in values through OnStart. FrameProcess destroys the effect once
 * Time.time reaches that end time and marks the element completed, which its handler uses to drop
 * it.
 */
using commdef;
using UnityEngine;

namespace battle
{
    public abstract class FlutterElement
    {
        protected Unit mOwner;
        protected GameObject mEffectPrefab;

        protected bool mIsCompleted;

        protected GameObject mEffect;
        protected float mEndTime;

        private bool mIsActive;

        protected abstract void OnStart();

        public FlutterElement(Unit owner, GameObject effectPrefab)
        {
            mOwner = owner;
            mEffectPrefab = effectPrefab;
        }

        public bool IsCompleted
        {
            get { return mIsCompleted; }
        }

        public void Start()
        {
            mIsActive = true;
            mIsCompleted = false;
            BuildEffect();
            OnStart();
        }

        private void BuildEffect()
        {
            if (null == mEffectPrefab)
            {
                Debugger.LogError("飘字特效预制体未挂载");
                return;
            }

            mEffect = Object.Instantiate(mEffectPrefab);
            mEffect.transform.SetParent(mOwner.Card.FlutterEffectLayer);
            mEffect.transform.localScale = Vector3.one;
            mEffect.transform.localPosition = Vector2.zero;

            Animator anim = mEffect.GetComponent<Animator>();
            if (null != anim)
            {
                anim.speed = common.Logic.GetBattleSpeedMultiplier();
                // The end time is the clip length divided by the speed, so a 1.5 s clip at speed 2
                // ends 0.75 s later. With no Animator or no prefab, mEndTime stays 0 on a new
                // element, so it ends on its first FrameProcess.
                mEndTime = Time.time + common.Logic.GetFirstAnimationLength(anim) / anim.speed;
            }
        }

        public void End()
        {
            mIsActive = false;
            mIsCompleted = true;

            if (null != mEffect)
            {
                Object.Destroy(mEffect);
                mEffect = null;
            }
        }

        public void FrameProcess()
        {
            if (!mIsActive)
            {
                Debugger.LogError("未激活：" + GetType());
                Start();
            }

            if (mIsCompleted)
            {
                return;
            }

            if (Time.time >= mEndTime)
            {
                End();
            }
        }

        protected virtual void OnEnd()
        {
        }
    }
}
