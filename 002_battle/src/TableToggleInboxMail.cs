/*
 * Tab toggle for inbox mail that, every frame, shows the gift mail count badge while the player
 * has any gift mails and hides it at zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class TableToggleInboxMail : TableToggle
{
    public GameObject MailCountContainer;

    public Text MailCount;

    private void Update()
    {
        if (Data.PlayerDataMgr.User.MailGiftCount > 0)
        {
            MailCountContainer.SetActive(value: true);
            MailCount.text = Data.PlayerDataMgr.User.MailGiftCount.ToString();
        }
        else
        {
            MailCountContainer.SetActive(value: false);
        }
    }
}
