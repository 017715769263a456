/// <summary>
/// 登录信息
/// </summary>
public class LoginInfo
{
    /// <summary>
    /// 登录类型
    /// </summary>
    public LoginType LoginType;

    /// <summary>
    /// 账号
    /// </summary>
    public string Account;

    /// <summary>
    /// 密码
    /// </summary>
    public string Password;

    /// <summary>
    /// 访问令牌
    /// </summary>
    public string AccessToken;

    /// <summary>
    /// 是否是SDK登录。
    /// 这里的SDK指的是第三方应用商店提供的Unity SDK，例如AppStore、GooglePlay、MoMo。
    /// 第三方登录的Unity SDK此处不包含在内。
    /// </summary>
    public bool IsSdkLogin;

    /// <summary>
    /// Store SDK sign-in data. The code here only defines the field; nothing in these files reads
    /// it.
    /// </summary>
    public SdkLoginInfo SdkLoginInfo;
}

/// <summary>
/// 开始登录
/// </summary>
public class LoginProcedureStartLogin : TitleProcedure
{
    /// <summary>
    /// 登录任务
    /// </summary>
    private LoginTask mTask;

    /// <summary>
    /// 创建过程
    /// </summary>
    /// <param name="controller">控制器</param>
    public LoginProcedureStartLogin(TitleController controller) : base(controller)
    {

    }

    /// <summary>
    /// 过程开始
    /// </summary>
    protected override void OnStart()
    {
        mController.TitleUI.NicknameContainer.SetActive(false);
        mController.TitleUI.UpdateCheckText.gameObject.SetActive(false);
        mController.TitleUI.PanelBtn.gameObject.SetActive(false);

        // Credentials left from an earlier attempt are cleared, because a failed auth returns
        // here.
        Data.PlayerDataMgr.LoginType = LoginType.nil;
        Data.PlayerDataMgr.Account = null;
        Data.PlayerDataMgr.Password = null;
        Data.PlayerDataMgr.AuthSessionUtc = 0;
        Data.PlayerDataMgr.AuthSessionSig = null;

        // In-app purchasing is set up before the login task, on every pass through this step.
        IAPManager.Initialize();

        mTask = BuildTask();
        mTask.Start();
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
        // mTask is always set in OnStart before updates run.
        mTask.Update();
    }

    /// <summary>
    /// 构建登录任务
    /// </summary>
    /// <returns>登录任务</returns>
    private LoginTask BuildTask()
    {
        if (GameConfig.LocalCfg.UseAccountPassword)
        {
            return new LoginTaskLoginDevelop(mController, OnLoginCompleted);
        }
        else
        {
            return new LoginTaskLoginSdk(mController, OnLoginCompleted);
        }
    }

    /// <summary>
    /// 登录任务完成
    /// </summary>
    /// <param name="obj">任务结果</param>
    private void OnLoginCompleted(object obj)
    {
        // With "as", a result that is not a LoginInfo is passed on as null.
        LoginInfo loginInfo = obj as LoginInfo;
        mController.SwitchProcedure(new LoginProcedureAuthLogin(mController, loginInfo));
    }
}
