/*
 * Title-screen step that hides both login containers, runs a login task chosen by login type and,
 * once that task completes, moves on to connecting to the game server. The develop type gets
 * LoginTaskAuthDevelop, and every other type goes through LoginTaskAuthSdk. OnUpdate ticks the
 * task, so OnStart must have built it first.
 */
using UnityEngine;
using UnityEngine.UI;
using pb.login;

public class LoginProcedureAuthLogin : TitleProcedure
{
    LoginInfo mLoginInfo;
    LoginTask mTask;

    public LoginProcedureAuthLogin(TitleController controller, LoginInfo loginInfo) : base(controller)
    {
        mLoginInfo = loginInfo;
    }

    protected override void OnStart()
    {
        mController.TitleUI.DevelopLoginContainer.SetActive(false);
        mController.TitleUI.SdkLoginContainer.SetActive(false);

        mTask = BuildTask();

        mTask.Start();
    }
    
    protected override void OnEnd()
    {
    }

    protected override void OnUpdate()
    {
        mTask.Update();
    }
    LoginTask BuildTask()
    {
        LoginType loginType = mLoginInfo.LoginType;
        if (loginType == LoginType.develop)
        {
            return new LoginTaskAuthDevelop(mController, mLoginInfo, OnLoginCompleted);
        }

        return new LoginTaskAuthSdk(mController, mLoginInfo, OnLoginCompleted);
    }

    void OnLoginCompleted(object obj)
    {
        mController.SwitchProcedure(new LoginProcedureConnectServer(mController));
    }

}
