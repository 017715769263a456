/*
 * Locks the entry while the player's guild id is 0, checking every frame; the new-open animation
 * and mark are always off.
 */
using UnityEngine;

public class GuildBattleCheck : UICheck
{
    public Animator NewOpenAnimator;
    public GameObject NewMark;

    void Update()
    {
        isLocked = 0 == Data.PlayerDataMgr.User.GuildInfo.Id;
    }

    void Start()
    {
        data = this;
        NewOpenAnimator.enabled = false;
        NewMark.SetActive(false);
        // Sets the lock state once from Start as well.
        Update();
    }



}
