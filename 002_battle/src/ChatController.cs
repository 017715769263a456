/*
 * Keeps one persistent chat connection controller that runs a ChatConnectProcedure and ticks it
 * each frame. On Start it listens for off-site login notices, and if the stored chat login has not
 * expired it begins with a reconnect procedure. An off-site login closes the chat session and ends
 * the procedure, and Destroy ends the procedure before destroying the object.
 */
using UnityEngine;

using pb;
using commdef;

public class ChatController : MonoBehaviourEx
{
    private static ChatController mInstance;

    private ChatConnectProcedure mCurrentProcedure;

    void Awake()
    {
        mInstance = this;

        UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
    }

    protected override void OnDestroyed()
    {
        // Ends the running procedure; when Destroy has already cleared it, this does nothing.
        SwitchProcedure(null);

        mInstance = null;
    }

    void Start()
    {
        base.RegisterProtocolEvent<login.S_OFFSITE_LOGIN_NOTIFY>(OPCODE.LOGIN_S_OFFSITE_LOGIN_NOTIFY, OnOffsiteLoginNotify);

        if (!Data.PlayerDataMgr.Chat.IsLoginExpired)
        {
            SwitchProcedure(new ChatConnectProcedureReconnect(this));
        }
    }

    void Update()
    {
        if (mCurrentProcedure != null) mCurrentProcedure.Update();
    }

    private void OnOffsiteLoginNotify(login.S_OFFSITE_LOGIN_NOTIFY msg)
    {
        Session.Close(SessionType.Chat);
        SwitchProcedure(null);
    }

    public void SwitchProcedure(ChatConnectProcedure procedure)
    {
        if (mCurrentProcedure != null) mCurrentProcedure.End();
        mCurrentProcedure = procedure;
        if (mCurrentProcedure != null) mCurrentProcedure.Start();
    }

    public static void Initialize()
    {
        if (null == mInstance) new GameObject("ChatController", typeof(ChatController));
    }

    public static void Destroy()
    {
        if (null != mInstance)
        {
            mInstance.SwitchProcedure(null);
            GameObject.Destroy(mInstance.gameObject);
        }
    }
}
