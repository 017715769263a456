/*
 * Middle fusion step: it plays the fusion animation and hands over to the end step once the clip
 * length has passed or the skip button is pressed.
 */
using UnityEngine;
using common;
using garravex;

public class CardFusionProcedureFusion : CardFusionProcedure
{
	private int mFusionCardTemplateId;
	private float mEndTime;
	public CardFusionProcedureFusion (PanelCardFusion manager, int fusionCardTemplateId) : base (manager)
	{
		mFusionCardTemplateId = fusionCardTemplateId;
	}

	override protected void OnStart ()
	{
		// The end time is taken from the clip length at start, so OnUpdate only needs to compare
		// it against game time.
		mEndTime = Time.time + Logic.GetAnimationLength (mManager.FusionAnimator, "card_fusion");
		mManager.FusionAnimator.Play ("card_fusion", 0, 0);
		mManager.SkipBtn.onClick.AddListener (OnSkipClick);
	}

	override protected void OnUpdate ()
	{
		if (Time.time >= mEndTime) {
			mManager.SwitchProcedure (new CardFusionProcedureEnd (mManager, mFusionCardTemplateId));
		}
	}

	override protected void OnEnd ()
	{
		// Clears every listener on the shared skip button, so the button does nothing once this
		// step ends.
		mManager.SkipBtn.onClick.RemoveAllListeners ();
	}

	private void OnSkipClick ()
	{
		mManager.SwitchProcedure (new CardFusionProcedureEnd (mManager, mFusionCardTemplateId));
	}
}
