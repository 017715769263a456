/*
 * Shows the touch-to-start button, logs application and device details, then waits for a tap. The
 * tap hides the button and picks the next step from the flag given at construction: a brand-new
 * account plays the intro with resetGame false, and an existing account goes straight to the city.
 */
using UnityEngine;

/// <summary>
/// 轻触开始
/// </summary>
public class LoginProcedureTouchToStart : TitleProcedure
{
    /// <summary>
    /// 是全新账号
    /// </summary>
    private bool mIsNewUser;

    /// <summary>
    /// 创建过程
    /// </summary>
    /// <param name="controller">控制器</param>
    /// <param name="isNewUser">是全新账号</param>
    public LoginProcedureTouchToStart(TitleController controller, bool isNewUser) : base(controller)
    {
        mIsNewUser = isNewUser;
    }

    /// <summary>
    /// 过程开始
    /// </summary>
    protected override void OnStart()
    {
        mController.TitleUI.UpdateCheckText.gameObject.SetActive(false);
        mController.TitleUI.PanelBtn.gameObject.SetActive(false);
        mController.TitleUI.TouchToStartBtn.gameObject.SetActive(true);
        // The city procedure later removes every listener from this button.
        mController.TitleUI.TouchToStartBtn.onClick.AddListener(OnTouchToStartClick);
        PrintInfo();
    }

    /// <summary>
    /// 过程结束
    /// </summary>
    protected override void OnEnd()
    {
    }

    /// <summary>
    /// 过程更新
    /// </summary>
    protected override void OnUpdate()
    {
    }

    /// <summary>
    /// 打印程序信息
    /// </summary>
    private void PrintInfo()
    {
        Debugger.Log("Application.unityVersion:" + Application.unityVersion);
        Debugger.Log("Application.version:" + Application.version);
        Debugger.Log("Application.bundleIdentifier:" + Application.bundleIdentifier);
        Debugger.Log("Application.productName:" + Application.productName);
        Debugger.Log("Application.installMode:" + Application.installMode);
        Debugger.Log("Application.platform:" + Application.platform);
        Debugger.Log("Application.dataPath:" + Application.dataPath);
        Debugger.Log("Application.streamingAssetsPath:" + Application.streamingAssetsPath);
        Debugger.Log("Application.persistentDataPath:" + Application.persistentDataPath);
        Debugger.Log("Application.temporaryCachePath:" + Application.temporaryCachePath);
        Debugger.Log("Application.systemLanguage:" + Application.systemLanguage);
        Debugger.Log("SystemInfo.deviceUniqueIdentifier:" + SystemInfo.deviceUniqueIdentifier);
    }

    /// <summary>
    /// 轻触开始按钮点击时回调
    /// </summary>
    private void OnTouchToStartClick()
    {
        // Hidden at once, so a second tap cannot start another procedure switch.
        mController.TitleUI.TouchToStartBtn.gameObject.SetActive(false);
        if (mIsNewUser)
        {
            // Passing resetGame false makes nickname entry use the first-click path, which sends
            // create-user without reconnecting.
            mController.SwitchProcedure(new LoginProcedurePlayIntro(mController, false));
        }
        else
        {
            mController.SwitchProcedure(new LoginProcedureEnterCity(mController));
        }
    }
}
