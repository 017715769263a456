/// <summary>
/// Reconnect step that opens the reconnect_retry panel and then waits for its retry button, which
/// hands control back to the controller's reconnect procedure.
/// </summary>
public class ReconnectProcedureRetry : ReconnectProcedure
{
    public ReconnectProcedureRetry(Reconnecter controller) : base(controller)
    {
    }

    protected override void OnStart()
    {
        UnityEngine.Debugger.Log("当前连接过程：" + GetType());

        GameUI.Open(garravex.PanelId.reconnect_retry, new Callback(OnRetryClick));
    }

    protected override void OnUpdate()
    {
    }

    protected override void OnEnd()
    {
    }

    void OnRetryClick()
    {
        mController.SwitchProcedure(mController.ReconnectProcedure);
    }

    void OnReloginClick()
    {
        SceneLoader.Load(SceneType.title, SceneType.nil);
    }
}
