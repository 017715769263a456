/*
 * Sets the arena entry's locked state from whether the arena function is open, and shows the
 * new-open animation and mark only while the opened arena is not yet flagged in the player's
 * function-open info.
 */
using static Data;
using UnityEngine;

public class ArenaCheck : UICheck
{
	public Animator NewOpenAnimator;

	public UnityEngine.GameObject NewMark;

	private void Start()
	{
		data = this;
		if(common.Logic.IsFunctionOpened(garravex.FunctionType.arena))
		{
			isLocked = false;
			if(PlayerDataMgr.User.FunctionOpenInfo.IsArenaOpened)
			{
				NewOpenAnimator.enabled = false;
				NewMark.SetActive(false);
			}
			else
			{
				NewOpenAnimator.enabled = true;
				NewMark.SetActive(true);
			}
		}
		else
		{
			isLocked = true;
			NewOpenAnimator.enabled = false;
			NewMark.SetActive(false);
		}
	}
}
