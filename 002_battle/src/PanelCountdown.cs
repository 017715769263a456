/*
 * Popup showing a message and a live countdown to the expiry time given in the open arguments. OK
 * only closes the panel.
 */
using garravex;
using UnityEngine;
using UnityEngine.UI;

public class PanelCountdown : PanelPopupLittle
{
    public Text Content;
    public Text CountdownText;
    public Button OkBtn;
    public Text OkBtnName;

    protected override void OnStart()
    {
        OkBtnName.text = DbcManager.GetUIText(garravex.UITextTitle.btn_ok);
        OkBtn.onClick.AddListener(OnOkClick);

        InvokeArgs<long, string>(OnOpen);
    }

    private void OnOpen(long expiredUtc, string content)
    {
        // A ShortCountdown component added when the panel opens does the ticking. It shows a
        // localized remaining-time label in parentheses as its prefix.
        ShortCountdown countdown = CountdownText.gameObject.AddComponent<ShortCountdown>();
        countdown.Prefix = string.Format("({0})", DbcManager.GetUIText(garravex.UIText.text_xxx_time_remaining));
        countdown.ExpiredUtc = expiredUtc;

        Content.text = content;
        // Long text switches to left alignment, as in PanelConfirm.SetContent.
        if (Content.preferredWidth > Content.rectTransform.rect.width)
        {
            Content.alignment = TextAnchor.MiddleLeft;
        }
    }

    private void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
