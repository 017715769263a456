/*
 * Shows the reroll result by refreshing the manager with the old and new prefixes and playing the
 * success text clip. After the clip's length has passed, it calls PrefixTransformEnd on the
 * manager.
 */
using UnityEngine;
using static Data;
using pb;

public class RunePrefixProcedureTransformSuccess : RunePrefixProcedure
{
    commdef.RUNE_PREFIX mOldPrefixType;
    commdef.RUNE_PREFIX mNewPrefixType;
    float               mEndTime;

	public RunePrefixProcedureTransformSuccess(TableRunePrefixTransform manager, commdef.RUNE_PREFIX oldPrefixType, commdef.RUNE_PREFIX newPrefixType) : base(manager)
    {
        mOldPrefixType = oldPrefixType;
        mNewPrefixType = newPrefixType;
    }

    protected override void OnStart()
    {
        // The refresh comes before the clip starts, so the new prefix is already on screen when
        // the success text plays.
        mManager.Refresh(mOldPrefixType, mNewPrefixType);
        mEndTime = Time.time + common.Logic.GetAnimationLength(mManager.PrefixTransformAnimator, "rune_prefix_transform_success_text");
        mManager.PrefixTransformAnimator.Play("rune_prefix_transform_success_text", 0, 0.0f);
    }

    protected override void OnUpdate()
    {
        // The end check is measured in scaled Time.time, the same clock used to set mEndTime.
        if (Time.time >= mEndTime)
        {
            mManager.PrefixTransformEnd();
        }
    }

    protected override void OnEnd()
    {
    }
}
