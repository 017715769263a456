/*
 * Plays the float-text sequence for each piece of loot dropped on a kill, built from small
 * per-frame state machines. FrameProcess drives each element by calling OnFrame until the element
 * marks itself completed through End. KilledLootElementKilledLoot builds one effect object, runs
 * Drop, Idle and Get on it one after another, and destroys the effect when the last step finishes.
 * Each step ends on its own timer. Drop and Get take their timer from the animator clip length
 * divided by the battle speed multiplier, while Idle waits a configured frame count or until the
 * battle ends.
 */
using commdef;
using UnityEngine;
using System;
using static Data;
using System.Collections.Generic;

namespace battle
{
    /** 击杀掉落飘字元素（一个数值） */
    public abstract class KilledLootElement
    {
        /** 死亡者 */
        protected Unit mDeader;
        /** 是否完成 */
        protected bool mIsCompleted;
        /** 激活状态 */
        private bool mIsActive;

        public KilledLootElement(Unit deader)
        {
            mDeader = deader;
        }

        public bool IsCompleted { get { return mIsCompleted; } }

        /// <summary>
        /// Resets both flags before OnStart, so a started element always begins as active and not
        /// completed. Each subclass sets its own end time inside OnStart.
        /// </summary>
        public void Start()
        {
            mIsActive = true;
            mIsCompleted = false;
            OnStart();
        }

        /// <summary>
        /// Sets the completed flag before OnEnd runs. Subclasses call End from OnFrame once their
        /// timer expires, and owners poll IsCompleted after FrameProcess to move on to the next
        /// element.
        /// </summary>
        public void End()
        {
            mIsActive = false;
            mIsCompleted = true;
            OnEnd();
        }

        /// <summary>
        /// An element that is driven before Start logs an error and starts itself, so that frame
        /// both starts it and runs it. A completed element returns early, so extra calls after End
        /// do nothing.
        /// </summary>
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
            OnFrame();
        }

        /** 开始 */
        protected abstract void OnStart();
        /** 结束 */
        protected abstract void OnEnd();
        /** 该元素的一帧 */
        protected abstract void OnFrame();
    }

    /** 击杀掉落飘字元素（掉落） */
    public class KilledLootElementDrop : KilledLootElement
    {
        /** 特效 */
        private GameObject mEffect;
        /** 动画结束时间 */
        private float mEndTime;

        public KilledLootElementDrop(Unit deader, GameObject effect) : base(deader)
        {
            mEffect = effect;
        }

        /// <summary>
        /// If the effect or its Animator is missing, mEndTime keeps its default of 0, so the first
        /// OnFrame ends the step at once; the sound still plays. Dividing the clip length by the
        /// speed set just above gives real seconds: a 1.2 s clip at multiplier 2 ends 0.6 s after
        /// start.
        /// </summary>
        protected override void OnStart()
        {
            if (null != mEffect)
            {
                Animator mAnimator = mEffect.GetComponent<Animator>();
                if (null != mAnimator)
                {
                    mAnimator.speed = common.Logic.GetBattleSpeedMultiplier();
                    mEndTime = Time.time + common.Logic.GetAnimationLength(mAnimator, "killed_loot_drop") / mAnimator.speed;
                    // Starts the clip on layer 0 at normalized time 0, so the clip begins from its
                    // start whatever the animator was playing.
                    mAnimator.Play("killed_loot_drop", 0, 0);
                }
            }
            SeManager.Play(BattleDataMgr.Config.SeBattleItemDiamond);
        }

        protected override void OnEnd()
        {
            
        }

        protected override void OnFrame()
        {
            if (Time.time >= mEndTime)
            {
                End();
            }
        }
    }

    /** 击杀掉落飘字元素（获得） */
    public class KilledLootElementGet : KilledLootElement
    {
        /** 特效 */
        private GameObject mEffect;
        /** 动画结束时间 */
        private float mEndTime;

        public KilledLootElementGet(Unit deader, GameObject effect) : base(deader)
        {
            mEffect = effect;
        }

        /// <summary>
        /// Uses the same timing as the drop step but with the get clip. This runs on the same
        /// effect object after the idle step, so the animator speed is set again here.
        /// </summary>
        protected override void OnStart()
        {
            if (null != mEffect)
            {
                Animator mAnimator = mEffect.GetComponent<Animator>();
                if (null != mAnimator)
                {
                    mAnimator.speed = common.Logic.GetBattleSpeedMultiplier();
                    mEndTime = Time.time + common.Logic.GetAnimationLength(mAnimator, "killed_loot_get") / mAnimator.speed;
                    mAnimator.Play("killed_loot_get", 0, 0);
                }
            }
            SeManager.Play(PlayerDataMgr.Config.SeComGetItem);
        }

        protected override void OnEnd()
        {
            
        }

        protected override void OnFrame()
        {
            if (Time.time >= mEndTime)
            {
                End();
            }
        }
    }

    /** 击杀掉落飘字元素（空闲）*/
    public class KilledLootElementIdle : KilledLootElement
    {
        /** 结束时间 */
        private float mEndTime;

        public KilledLootElementIdle(Unit deader) : base(deader)
        {

        }

        protected override void OnStart()
        {
            // The idle length comes from a configured frame count passed through
            // GetBattleMultiplierTime, added to the current time.
            mEndTime = Time.time + common.Logic.GetBattleMultiplierTime(BattleDataMgr.Config.KilledLootFlutterIdleFrame);
        }

        protected override void OnEnd()
        {
        }

        protected override void OnFrame()
        {
            // Once the battle has ended, the idle pause is cut short, so the get step follows on
            // the next frame instead of waiting.
            if (BattleDataMgr.IsBattleEnd || Time.time >= mEndTime)
            {
                End();
            }
        }
    }

    /** 击杀掉落飘字元素（掉落回收资源）*/
    public class KilledLootElementKilledLoot : KilledLootElement
    {
        /** 本地坐标 */
        private Vector2 mLocalPosition;
        /** 飘字类型 */
        private GAME_RESOURCE_TYPE mResourceType;
        /** 飘字数量 */
        private int mCount;
        /** 飘字效果 */
        private GameObject mEffect;
        /** 当前运行元素 */
        private KilledLootElement mCurrentPlay;
        /** 运行元素列表 */
        private List<KilledLootElement> mPlayList = new List<KilledLootElement>();

        public KilledLootElementKilledLoot(Unit deader, Vector2 localPosition, GAME_RESOURCE_TYPE type, int count) : base(deader)
        {
            mLocalPosition = localPosition;
            mResourceType = type;
            mCount = count;
        }

        /// <summary>
        /// All three steps share mEffect. If BuildEffect returned null, Drop and Get end on their
        /// first frame, and only the idle pause and the sounds remain. The first step is taken off
        /// the queue and started here; OnFrame pulls the rest.
        /// </summary>
        protected override void OnStart()
        {
            mEffect = BuildEffect();
            mPlayList.Add(new KilledLootElementDrop(mDeader, mEffect));
            mPlayList.Add(new KilledLootElementIdle(mDeader));
            mPlayList.Add(new KilledLootElementGet(mDeader, mEffect));
            mCurrentPlay = mPlayList[0];
            mPlayList.RemoveAt(0);
            mCurrentPlay.Start();
        }

        /// <summary>
        /// The shared effect is destroyed only here, after the last step. The steps' own OnEnd
        /// bodies are empty and never touch it.
        /// </summary>
        protected override void OnEnd()
        {
            if (null != mEffect)
            {
                UnityEngine.Object.Destroy(mEffect);
                mEffect = null;
            }
        }

        /// <summary>
        /// The next step starts on the same frame that the current one completes, so it first runs
        /// on the following call. When the queue is empty, the whole sequence ends, which lets
        /// KilledLootHandler drop it. For example, when Drop completes, Idle starts at once, and
        /// Get starts only after Idle completes.
        /// </summary>
        protected override void OnFrame()
        {
            mCurrentPlay.FrameProcess();
            if (mCurrentPlay.IsCompleted)
            {
                if (mPlayList.Count > 0)
                {
                    mCurrentPlay = mPlayList[0];
                    mPlayList.RemoveAt(0);
                    mCurrentPlay.Start();
                }
                else
                {
                    this.End();
                }
            }
        }

        /** 构建飘字效果 */
        private GameObject BuildEffect()
        {
            // A resource type with no prefab in ResourceType2KilledLoot logs an error and returns
            // null instead of throwing. The instance is parented to the battle UI's loot layer,
            // its scale is reset to one, it is placed at the local position worked out by
            // KilledLootHandler, and then its FlutterKilledLoot component gets the type and count.
            GameObject go;
            BattleDataMgr.Config.ResourceType2KilledLoot.TryGetValue(mResourceType, out go);
            if (null == go)
            {
                Debugger.LogError("击杀掉落飘字特效预制体未挂载：" + mResourceType);
                return null;
            }
            GameObject obj = UnityEngine.Object.Instantiate(go);
            obj.transform.SetParent(mDeader.Battle.BattleUI.KilledLootEffectLayer);
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = mLocalPosition;
            obj.GetComponent<FlutterKilledLoot>().Refresh(mResourceType, mCount);
            return obj;
        }
    }
}
