/*
 * On start it registers itself as the UICheck data and locks the entry unless the dungeon function
 * is open. When the function is open but the player's open info does not yet mark the dungeon as
 * opened, the new-open animation and mark are shown; in every other case both are off.
 */
using UnityEngine;

public class DungeonCheck : UICheck {

	void Start ()
    {
        data = this;
        if(common.Logic.IsFunctionOpened(garravex.FunctionType.dungeon))
        {
            isLocked = false;
            if(Data.PlayerDataMgr.User.FunctionOpenInfo.IsDungeonOpened)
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
    public Animator NewOpenAnimator;
    public GameObject NewMark;
}
