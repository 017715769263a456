/// <summary>
/// 进入主城
/// </summary>
public class LoginProcedureEnterCity : TitleProcedure
{
    /// <summary>
    /// 等待的时间
    /// </summary>
    private int mWaitTime;

    /// <summary>
    /// 创建过程
    /// </summary>
    /// <param name="controller">控制器</param>
    public LoginProcedureEnterCity(TitleController controller) : base(controller)
    {

    }

    /// <summary>
    /// 过程开始
    /// </summary>
    protected override void OnStart()
    {
        // Removes every click handler from the nickname, panel and touch-to-start buttons, so taps
        // during the scene load cannot run handlers from earlier login procedures.
        mController.TitleUI.NicknameBtn.onClick.RemoveAllListeners();
        mController.TitleUI.PanelBtn.onClick.RemoveAllListeners();
        mController.TitleUI.TouchToStartBtn.onClick.RemoveAllListeners();

        // Saves the login type, account, password and access token from the player data.
        GamePrefs.SaveAccountSetting(Data.PlayerDataMgr.LoginType, Data.PlayerDataMgr.Account,
            Data.PlayerDataMgr.Password, Data.PlayerDataMgr.AccessToken);

        UnityEngine.Debugger.LogFormat("TitleProcedureEnterCity， SaveAccountSetting，LoginType：{0}，Account：{1}",
            Data.PlayerDataMgr.LoginType, Data.PlayerDataMgr.Account);

        // For a user flagged as new, the flag is reset and the user save stored under this user id
        // is cleared before the load below.
        if (Data.PlayerDataMgr.IsNewUser)
        {
            Data.PlayerDataMgr.IsNewUser = false;
            GamePrefs.ClearUserSave(Data.PlayerDataMgr.User.Id);
        }
        GamePrefs.LoadUserSave(Data.PlayerDataMgr.User.Id);

        ChatController.Initialize();
        UITooltip.Initialize();
        NewbieGuider.Initialize();
        Reconnecter.Initialize();

        // Chat, tooltip, newbie guide and reconnect helpers are initialized before the city scene
        // starts loading.
        SceneLoader.Load(SceneType.city, SceneType.nil);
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
}
