/*
 * The first reconnect stage shows only the mask and waits. If a message with the controller's
 * WaitOpcode arrives, the controller is switched to null. If the configured mask duration passes
 * first, the controller moves to its wait procedure.
 */
using UnityEngine;

public class ReconnectProcedureMask: ReconnectProcedure
{
    private int mStart;

    public ReconnectProcedureMask(Reconnecter controller) : base(controller)
    {
        
    }

    protected override void OnStart()
    {
        this.RegisterGlobalEvent<pb.OPCODE>(GameEvent.RecvMsg, OnRecvMessage);

        Debugger.Log("当前连接过程：" + GetType());

        mController.Mask.SetActive(true);
        mController.Wait.SetActive(false);
        // The start time is a millisecond tick count; Utility.IsTimeUp compares it against the
        // current tick count.
        mStart = System.Environment.TickCount;
    }

    protected override void OnUpdate()
    {
        if (Utility.IsTimeUp(System.Environment.TickCount, mStart, GameConfig.NetworkCfg.ReconnectMaskDurationms))
        {
            mController.SwitchProcedure(mController.WaitProcedure);
        }
    }

    protected override void OnEnd()
    {
        mController.Mask.SetActive(false);
        mController.Wait.SetActive(false);
    }

    void OnRecvMessage(pb.OPCODE opcode)
    {
        // Any other incoming opcode is ignored, and the mask timer keeps running.
        if (opcode == mController.WaitOpcode)
        {
            mController.SwitchProcedure(null);
        }
    }
}
