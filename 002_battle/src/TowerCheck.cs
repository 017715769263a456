/*
 * Sets the lock state and the "new" highlight of the tower entry. When the tower function is
 * closed, the entry is locked and the highlight is off. When it is open but the player's record
 * does not yet show it as opened, the highlight animation and mark are on. Otherwise they are off.
 */
using garravex;
using UnityEngine;

public class TowerCheck : UICheck
{
    public Animator NewOpenAnimator;
    public GameObject NewMark;

    private void Start()
    {
        // Stores itself in UICheck's data field.
        data = this;

        if (common.Logic.IsFunctionOpened(garravex.FunctionType.tower))
        {
            isLocked = false;
            // Once IsTowerOpened is set, the highlight is switched off on later starts.
            if (Data.PlayerDataMgr.User.FunctionOpenInfo.IsTowerOpened)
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
