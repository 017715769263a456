/*
 * Plays damage-result banners for one unit. Add starts each element immediately, with no waiting
 * queue or interval, so several banners can overlap. FrameProcess advances all of them and drops
 * those that finish.
 */
using System.Collections.Generic;
using UnityEngine;
using static Data;

namespace battle
{
    public class DamageResultHandler
    {
        private Unit mOwner;
        private List<FlutterElement> mPlayList = new List<FlutterElement>();

        public DamageResultHandler(Unit owner)
        {
            mOwner = owner;
        }

        public void FrameProcess()
        {
            if (mPlayList.Count > 0)
            {
                for (var index = 0; index < mPlayList.Count; index++)
                {
                    mPlayList[index].FrameProcess();

                    if (mPlayList[index].IsCompleted)
                    {
                        mPlayList.RemoveAt(index);
                        // Step back after RemoveAt so the element shifted into this slot is still
                        // processed this frame.
                        index--;
                    }
                }
            }
        }

        public void Add(commdef.SPELL_DAMAGE_TYPE type)
        {
            FlutterElement element = new FlutterElementDamageResult(mOwner, BattleDataMgr.Config.FlutterEffectDamageResult, type);
            element.Start();
            mPlayList.Add(element);
        }
    }
}
