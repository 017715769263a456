/*
 * Tab toggle whose NewMark follows the player's new-notice flag every frame.
 */
using UnityEngine;

public class TableToggleInboxNotice : TableToggle
{
    public GameObject NewMark;

    private void Update()
    {
        NewMark.SetActive(Data.PlayerDataMgr.User.NewMailNotice);
    }
}
