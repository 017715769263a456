/*
 * Holds the title screen's public UI references, grouped with [Space] into the develop form, login
 * buttons, title, nickname form, status texts, panel button and start button. On start it fills
 * the static labels from the UI text table.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleUI : MainUI
{
    public GameObject Background;

    [Space]
    public GameObject DevelopLoginContainer ;
    public InputField AccountInput;
    public InputField PasswordInput;
    public Button LoginBtn;
    public Text LoginBtnName;

    [Space]
    public GameObject SdkLoginContainer;
    public Button GuestLoginBtn;
    public Text GuestLoginBtnName;
    public Button FBLoginBtn;
    public Text FBLoginBtnName;
    public Button WXLoginBtn;
    public Text WXLoginBtnName;
    public Button QQLoginBtn;
    public Text QQLoginBtnName;

    [Space]
    public GameObject TitleContainer;
    public Text ProductName;

    [Space]
    public GameObject NicknameContainer;
    public Text NicknameInputText;
    public InputField NicknameInput;
    public Button NicknameBtn;
    public Text NicknameBtnName;

    [Space]
    public Text UpdateCheckText;
    public Text GameResetText;

    [Space]
    public Button PanelBtn;
    public Text PanelBtnName;

    [Space]
    public Button TouchToStartBtn;

    /// <summary>
    /// Only the product name and the panel, guest, fb, wx and qq labels are set here;
    /// LoginTaskLoginDevelop fills the develop login label and placeholders.
    /// </summary>
    protected override void OnStart()
    {
        ProductName.text = DbcManager.GetUIText(garravex.UITextTitle.text_product_name);
        PanelBtnName.text = DbcManager.GetUIText(garravex.UITextTitle.btn_please_tap_screen);
        GuestLoginBtnName.text = DbcManager.GetUIText(garravex.UITextTitle.btn_guest_login);
        FBLoginBtnName.text = DbcManager.GetUIText(garravex.UITextTitle.btn_fb_login);
        WXLoginBtnName.text = DbcManager.GetUIText(garravex.UITextTitle.btn_wx_login);
        QQLoginBtnName.text = DbcManager.GetUIText(garravex.UITextTitle.btn_qq_login);   
    }
}
