/*
 * Popup shown when the network cannot be reached. Retry runs a callback supplied by the opener,
 * and Relogin reloads the title scene; both buttons close the panel first.
 */
using UnityEngine;
using UnityEngine.UI;
using garravex;

public class PanelReconnectRetry : PanelPopupLittle
{
    public Text Content;

    public Button RetryBtn;

    public Text RetryBtnName;

    public Button ReloginBtn;

    public Text ReloginBtnName;

    /// <summary>
    /// Retry action passed by the opener; when it is null, Retry only closes the popup.
    /// </summary>
    private Callback mCall;

    protected override void OnStart()
    {
        Content.text = DbcManager.GetUIText(UITextTitle.alert_cannot_connect_network);
        // Text wider than its box switches to left alignment; shorter text keeps the prefab's
        // alignment.
        if (Content.preferredWidth > Content.rectTransform.rect.width)
        {
            Content.alignment = TextAnchor.MiddleLeft;
        }

        RetryBtnName.text = DbcManager.GetUIText(UIText.btn_retry);
        ReloginBtnName.text = DbcManager.GetUIText(UIText.btn_relogin);

        RetryBtn.onClick.AddListener(OnRetryClick);
        ReloginBtn.onClick.AddListener(OnReloginClick);

        InvokeArgs<Callback>(OnOpen);
    }

    private void OnOpen(Callback call)
    {
        mCall = call;
    }

    private void OnRetryClick()
    {
        GameUI.Close(DbcPanel.id);
        if (null != mCall)
        {
            mCall();
        }
    }

    private void OnReloginClick()
    {
        GameUI.Close(DbcPanel.id);
        SceneLoader.Load(SceneType.title, SceneType.nil);
    }
}
