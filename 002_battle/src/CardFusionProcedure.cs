/*
 * Base for the card-fusion animation steps; each step holds the fusion panel it drives.
 */
using UnityEngine;
using common;
using garravex;

public abstract class CardFusionProcedure : Procedure
{
	protected PanelCardFusion mManager;

	public CardFusionProcedure (PanelCardFusion manager)
	{
		mManager = manager;
	}
}
