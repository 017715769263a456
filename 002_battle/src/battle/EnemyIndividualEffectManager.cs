/*
 * Plays an enemy-individual spell as a strict sequence with one step per shoot: a start step for
 * the first shoot, then a continue step, given the shoot index, for each later one. Only
 * mCurrentPlay is advanced each frame. When it completes, the next queued step is started; when
 * the queue is empty, the manager ends and OnEnd restores the caster's sibling order.
 */
using System.Collections.Generic;

namespace battle
{
    /// <summary>
    /// 敌方个体特效处理管理器
    /// 管理敌方个体特效起始、连接特效
    /// </summary>
    public class EnemyIndividualEffectManager : SpellProcess
    {
        private SpellCast mSpellCast;
        private SpellCastInfo mCastInfo;
        private SpellConfig mSpellConfig;

        private SpellProcess mCurrentPlay;
        private List<SpellProcess> mPlayList = new List<SpellProcess>();

        public EnemyIndividualEffectManager(Unit caster, SpellCast spellCast, SpellCastInfo castInfo, SpellConfig spellConfig) : base(caster)
        {
            mSpellCast = spellCast;
            mCastInfo = castInfo;
            mSpellConfig = spellConfig;
        }

        protected override void OnStart()
        {
            // 层级置顶
            var cardConfig = mCaster.Card.transform.parent.GetComponent<CardRuntimeConfig>();
            if(null != cardConfig)
                SetCasterAsLastSibling(cardConfig.CardChargeSiblingType);

            // The copy is used only for its count; each step receives the full castInfo.
            List<SpellShoot> spellShoots = new List<SpellShoot>(mCastInfo.ShootList);
            for (int i = 0; i < spellShoots.Count; i++)
            {
                // For example, three shoots give Start, Continue(1), Continue(2).
                if (i == 0)
                    mPlayList.Add(new SpellProcessEnemyIndividualEffectStart(mCaster, mSpellCast, mCastInfo, mSpellConfig));
                else
                    mPlayList.Add(new SpellProcessEnemyIndividualEffectContinue(mCaster, mSpellCast, mCastInfo, mSpellConfig, i));
            }

            mCurrentPlay = mPlayList[0];
            mPlayList.RemoveAt(0);
            mCurrentPlay.Start();
        }

        protected override void OnEnd()
        {
            RestoreCasterSibling();
        }

        protected override void OnFrame()
        {
            mCurrentPlay.FrameProcess();

            // A step started here gets its first FrameProcess on the next frame.
            if (mCurrentPlay.IsCompleted)
            {
                if (mPlayList.Count > 0)
                {
                    mCurrentPlay = mPlayList[0];
                    mPlayList.RemoveAt(0);
                    mCurrentPlay.Start();

                }
                else
                    End();
            }
        }
    }
}
