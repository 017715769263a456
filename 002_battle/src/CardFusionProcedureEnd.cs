/*
 * Final fusion step: it plays the closing animation and opens the summon result panel for the
 * fused card. It then waits for that panel to close, and on end shows the main panel again, hides
 * the animator and refreshes counts and cells.
 */
using UnityEngine;
using common;
using garravex;
using pb;

public class CardFusionProcedureEnd : CardFusionProcedure
{
	private int mFusionCardTemplateId;

	public CardFusionProcedureEnd (PanelCardFusion manager, int fusionCardTemplateId) : base (manager)
	{
		mFusionCardTemplateId = fusionCardTemplateId;
	}

	override protected void OnStart ()
	{
		RegisterGlobalEvent <PanelId> (GameEvent.PanelClose, OnPanelClose);
		mManager.FusionAnimator.Play ("card_fusion_end", 0, 0);
		GameUI.Open (PanelId.summon_result, mFusionCardTemplateId, false, false);
	}

	override protected void OnUpdate ()
	{
	}

	override protected void OnEnd ()
	{
		mManager.MainContainer.SetActive (true);
		mManager.FusionAnimator.gameObject.SetActive (false);

		mManager.Refresh ();
	}

	private void OnPanelClose (PanelId panelId)
	{
		if (panelId == PanelId.summon_result) {
			// Passing null runs this step's OnEnd and leaves no procedure running.
			mManager.SwitchProcedure (null);
		}
	}
}
