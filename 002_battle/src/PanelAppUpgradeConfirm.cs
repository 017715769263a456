/*
 * Popup that tells the player the app or its skin must be upgraded, and opens the upgrade URL on
 * OK or the Escape key. After the first press, mWaitToQuit blocks any further presses. When the
 * app then returns from pause, the application quits.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using pb;

public class PanelAppUpgradeConfirm : PanelPopupLittle
{
    public Text Content;
    public Button OkBtn;
    public Text OkBtnName;

    private String mUrlUpgrade;
    private bool mWaitToQuit;

    void Update()
    {
        if (mWaitToQuit)
        {
            return;
        }

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            OnOkClick();
        }
    }

    protected override void OnStart()
    {
        OkBtnName.text = DbcManager.GetUIText(garravex.UITextTitle.btn_ok);
        OkBtn.onClick.AddListener(OnOkClick);

        // The two open arguments arrive here: whether this is a skin upgrade, and the URL to open.
        this.InvokeArgs<bool, String>(OnOpen);
    }

    void OnOpen(bool skinUpgrade, String urlUpgrade)
    {
        mUrlUpgrade = urlUpgrade;

        Content.text = skinUpgrade ? DbcManager.GetUIText(garravex.UITextTitle.popup_app_skin_upgrade) : DbcManager.GetUIText(garravex.UITextTitle.popup_app_upgrade);
        // Text wider than its box is left-aligned rather than keeping its set alignment.
        if (Content.preferredWidth > Content.rectTransform.rect.width)
        {
            Content.alignment = TextAnchor.MiddleLeft;
        }
    }

    void OnApplicationPause(bool pause)
    {
        // Only a resume after OK has been pressed quits; pausing itself does nothing.
        if (!pause && mWaitToQuit)
        {
            Application.Quit();
        }
    }

    void OnOkClick()
    {
        if (mWaitToQuit)
        {
            return;
        }

        mWaitToQuit = true;

        if (string.IsNullOrEmpty(mUrlUpgrade))
        {
            UnityEngine.Debugger.LogError("程序更新url为空");
        }

        // 跳转

        Application.OpenURL(mUrlUpgrade);
    }
}
