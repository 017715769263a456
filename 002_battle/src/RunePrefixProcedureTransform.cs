/*
 * Plays the prefix reroll animation and then hands the old and new prefixes to the success
 * procedure. While it plays, the panel mask is shown and the reroll button is swapped for its
 * disabled twin. Completion is timed against the clip length.
 */
using UnityEngine;
using static Data;
using pb;

public class RunePrefixProcedureTransform : RunePrefixProcedure
{
    commdef.RUNE_PREFIX     mOldPrefixType;
    commdef.RUNE_PREFIX     mNewPrefixType;
    float                   mEndTime;

	public RunePrefixProcedureTransform(TableRunePrefixTransform manager, commdef.RUNE_PREFIX oldPrefixType, commdef.RUNE_PREFIX newPrefixType) : base(manager)
    {
        mOldPrefixType = oldPrefixType;
        mNewPrefixType = newPrefixType;
    }

    protected override void OnStart()
    {
        mManager.PanelMask.SetActive(true);
        mManager.PrefixTransformBtn.gameObject.SetActive(false);
        mManager.PrefixTransformDisabledBtn.gameObject.SetActive(true);
        // The end time is the current time plus the clip length: starting at t=10 with a 1.5 s
        // clip, the switch happens on the first update at or after 11.5.
        mEndTime = Time.time + common.Logic.GetAnimationLength(mManager.PrefixTransformAnimator, "rune_prefix_transform");
        // Playing at normalized time 0 on layer 0 restarts the clip even if it played before.
        mManager.PrefixTransformAnimator.Play("rune_prefix_transform", 0, 0.0f);
    }

    protected override void OnUpdate()
    {
        if (Time.time >= mEndTime)
        {
            mManager.SwitchProcedure(new RunePrefixProcedureTransformSuccess(mManager, mOldPrefixType, mNewPrefixType));
        }
    }

    protected override void OnEnd()
    {
    }
}
