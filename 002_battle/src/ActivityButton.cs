/*
 * Main-menu button that opens the activity panel on click and reports the activity id to its
 * MainButton base.
 */
using UnityEngine.UI;

public class ActivityButton : MainButton
{
    public Image RedPoint;

    protected override void OnStart()
    {
        MainBtn.onClick.AddListener(OnButtonClick);
    }

    protected override garravex.MainButtonId GetButtonId()
    {
        return garravex.MainButtonId.activity;
    }

    private void OnButtonClick()
    {
        GameUI.Open(garravex.PanelId.activity);
    }
}
