/// <summary>
/// 登录界面过程
/// </summary>
public abstract class TitleProcedure : Procedure
{
    protected TitleController mController;

    public TitleProcedure(TitleController controller)
    {
        // GetType() in the base constructor returns the derived class, so each procedure logs its
        // concrete type.
        UnityEngine.Debugger.Log("当前Title过程：" + GetType());
        mController = controller;
    }

    public delegate void OnWWWRequestCompleted(string error, string content);
}
