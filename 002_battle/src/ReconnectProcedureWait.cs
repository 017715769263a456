/*
 * Reconnect step that masks the screen while waiting for the reply a sent message expects.
 * Receiving the opcode held in the controller's WaitOpcode ends reconnect handling. If
 * WaitResponseDurationms passes first, the controller switches to its reconnect procedure instead.
 * OnEnd hides the mask and wait objects on either path.
 */
using UnityEngine;
using System;
using System.Net.Sockets;

public class ReconnectProcedureWait : ReconnectProcedure
{
    private int mStart;

    public ReconnectProcedureWait(Reconnecter controller) : base(controller)
    {
    }

    protected override void OnStart()
    {
        this.RegisterGlobalEvent<pb.OPCODE>(GameEvent.RecvMsg, OnRecvMessage);

        UnityEngine.Debugger.Log("当前连接过程：" + GetType());

        mController.Mask.SetActive(true);
        mController.Wait.SetActive(true);
        mStart = Environment.TickCount;
    }

    protected override void OnUpdate()
    {
        if (Utility.IsTimeUp(Environment.TickCount, mStart, GameConfig.NetworkCfg.WaitResponseDurationms))
        {
            mController.SwitchProcedure(mController.ReconnectProcedure);
        }
    }

    protected override void OnEnd()
    {
        mController.Mask.SetActive(false);
        mController.Wait.SetActive(false);
    }

    void OnRecvMessage(pb.OPCODE opcode)
    {
        if (opcode == mController.WaitOpcode)
        {
            mController.SwitchProcedure(null);
        }
    }
}
