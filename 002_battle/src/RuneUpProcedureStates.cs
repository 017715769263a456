/*
 * These are the states of the rune power-up flow, each a RuneUpProcedure that is swapped in
 * through mManager.SwitchProcedure. One of three waiting states sends the request for the rune's
 * location and waits for the server reply. A bag rune is addressed by rune id, and a rune set in a
 * bag or storage card by card id and slot. A processed reply moves to RuneUpProcedureUp, which
 * plays a success or failure animation and then goes to RuneUpProcedureUpSuccess, ContinueRuneUp
 * or RuneUpEnd. Any error reply opens an alert and switches to no procedure.
 */
using UnityEngine;
using UnityEngine.UI;
using common;

public class RuneUpProcedureBagCardRuneWaitUp : RuneUpProcedure
{
    private MixedRuneInfo mRuneInfo;
    private bool mIsRuneUp10;
    
    public RuneUpProcedureBagCardRuneWaitUp(TableRuneUp manager, MixedRuneInfo runeInfo, bool isRuneUp10) : base(manager)
    {
        this.mRuneInfo = runeInfo;
        this.mIsRuneUp10 = isRuneUp10;
    }

    protected override void OnStart()
    {
        // The reply handler is registered before the request is sent, so a handler is already in
        // place when the response arrives.
        this.RegisterProtocolEvent<pb.rune.S_CARD_POWER_UP>(pb.OPCODE.RUNE_S_CARD_POWER_UP, OnEngravedRuneUp);
        Session.SendMessage<pb.rune.C_CARD_POWER_UP>(pb.OPCODE.RUNE_C_CARD_POWER_UP, new pb.rune.C_CARD_POWER_UP
        {
            card_id = mRuneInfo.CardId,
            slot = mRuneInfo.SlotId,
        });
    }

    protected override void OnUpdate()
    {

    }

    protected override void OnEnd()
    {

    }

    /// <summary>
    /// A SUCCESS error code still leads to the failure animation when msg.success is false, because
    /// RuneUpProcedureUp picks its clip from that flag. The ten-times flag and the attribute data
    /// are passed on unchanged.
    /// </summary>
    private void OnEngravedRuneUp(pb.rune.S_CARD_POWER_UP msg)
    {
        if (msg.error_code == pb.rune.S_CARD_POWER_UP.ERROR_CODE.SUCCESS)
        {
            mManager.SwitchProcedure(new RuneUpProcedureUp(mManager, mIsRuneUp10, msg.success, msg.attr_powerup));
        }
        else
        {
            switch (msg.error_code)
            {
                case pb.rune.S_CARD_POWER_UP.ERROR_CODE.NOT_ENOUGH_GOLD:
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_gold_not_enough));
                    break;
                default:
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_unknow_error));
                    UnityEngine.Debugger.LogError("背包已镶嵌符文强化失败，错误码：" + msg.error_code);
                    break;
            }
            // Every error path, including NOT_ENOUGH_GOLD, switches to null after opening the
            // alert. Only unexpected codes are also logged.
            mManager.SwitchProcedure(null);
        }
    }
}

public class RuneUpProcedureBagRuneWaitUp : RuneUpProcedure
{
    private MixedRuneInfo mRuneInfo;
    private bool mIsRuneUp10;
    
    public RuneUpProcedureBagRuneWaitUp(TableRuneUp manager, MixedRuneInfo runeInfo, bool isRuneUp10) : base(manager)
    {
        this.mRuneInfo = runeInfo;
        this.mIsRuneUp10 = isRuneUp10;
    }

    protected override void OnStart()
    {
        // Bag runes are addressed by rune id alone. As in the other states, the handler is
        // registered before sending.
        this.RegisterProtocolEvent<pb.rune.S_POWER_UP>(pb.OPCODE.RUNE_S_POWER_UP, OnBagRuneUp);
        Session.SendMessage<pb.rune.C_POWER_UP>(pb.OPCODE.RUNE_C_POWER_UP, new pb.rune.C_POWER_UP
        {
            rune_id = mRuneInfo.RuneId,
        });
    }

    protected override void OnUpdate()
    {

    }

    protected override void OnEnd()
    {

    }

    private void OnBagRuneUp(pb.rune.S_POWER_UP msg)
    {
        if (msg.error_code == pb.rune.S_POWER_UP.ERROR_CODE.SUCCESS)
        {
            mManager.SwitchProcedure(new RuneUpProcedureUp(mManager, mIsRuneUp10, msg.success, msg.attr_powerup));
        }
        else
        {
            switch (msg.error_code)
            {
                case pb.rune.S_POWER_UP.ERROR_CODE.NOT_ENOUGH_GOLD:
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_gold_not_enough));
                    break;
                default:
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_unknow_error));
                    UnityEngine.Debugger.LogError("背包符文强化失败，错误码：" + msg.error_code);
                    break;
            }
            mManager.SwitchProcedure(null);
        }
    }
}

public class RuneUpProcedureStorageCardRuneWaitUp : RuneUpProcedure
{
    private MixedRuneInfo mRuneInfo;
    private bool mIsRuneUp10;
    
    public RuneUpProcedureStorageCardRuneWaitUp(TableRuneUp manager, MixedRuneInfo runeInfo, bool isRuneUp10) : base(manager)
    {
        this.mRuneInfo = runeInfo;
        this.mIsRuneUp10 = isRuneUp10;
    }

    protected override void OnStart()
    {
        // Storage cards use their own opcode pair, with the same card id and slot fields as the
        // bag-card request.
        this.RegisterProtocolEvent<pb.rune.S_STORAGE_CARD_POWER_UP>(pb.OPCODE.RUNE_S_STORAGE_CARD_POWER_UP, OnStorageEngravedRuneUp);
        Session.SendMessage<pb.rune.C_STORAGE_CARD_POWER_UP>(pb.OPCODE.RUNE_C_STORAGE_CARD_POWER_UP, new pb.rune.C_STORAGE_CARD_POWER_UP
        {
            card_id = mRuneInfo.CardId,
            slot = mRuneInfo.SlotId,
        });
    }

    protected override void OnUpdate()
    {

    }

    protected override void OnEnd()
    {

    }

    private void OnStorageEngravedRuneUp(pb.rune.S_STORAGE_CARD_POWER_UP msg)
    {
        if (msg.error_code == pb.rune.S_STORAGE_CARD_POWER_UP.ERROR_CODE.SUCCESS)
        {
            mManager.SwitchProcedure(new RuneUpProcedureUp(mManager, mIsRuneUp10, msg.success, msg.attr_powerup));
        }
        else
        {
            switch (msg.error_code)
            {
                case pb.rune.S_STORAGE_CARD_POWER_UP.ERROR_CODE.NOT_ENOUGH_GOLD:
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_gold_not_enough));
                    break;
                default:
                    GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_unknow_error));
                    UnityEngine.Debugger.LogError("保管所已镶嵌符文强化失败，错误码：" + msg.error_code);
                    break;
            }
            mManager.SwitchProcedure(null);
        }
    }
}

public class RuneUpProcedureUp : RuneUpProcedure
{
    private bool mIsRuneUp10;
    private bool mSuccess;
    private pb.rune.AttrPowerup mPbAttrUp;
    private float mEndTime;
    
    /// <summary>
    /// Holds the reply's outcome until the animation finishes. pbAttrUp is kept only to hand it to
    /// RuneUpProcedureUpSuccess.
    /// </summary>
    public RuneUpProcedureUp(TableRuneUp manager, bool isRuneUp10, bool success, pb.rune.AttrPowerup pbAttrUp) : base(manager)
    {
        this.mIsRuneUp10 = isRuneUp10;
        this.mSuccess = success;
        this.mPbAttrUp = pbAttrUp;
    }

    protected override void OnStart()
    {
        // While the clip plays, the mask is shown and the power-up button is swapped for its
        // disabled copy. In a ten-times run the stop button takes the place of the disabled
        // ten-times button. In a single run the disabled ten-times button is shown.
        mManager.PanelMask.SetActive(true);
        mManager.RuneUpBtn.gameObject.SetActive(false);
        mManager.RuneUpDisabledBtn.gameObject.SetActive(true);
        mManager.RuneUp10Btn.gameObject.SetActive(false);
        if (mIsRuneUp10)
        {
            mManager.RuneUp10DisabledBtn.gameObject.SetActive(false);
            mManager.RuneUp10StopBtn.gameObject.SetActive(true);
        }
        else
        {
            mManager.RuneUp10DisabledBtn.gameObject.SetActive(true);
            mManager.RuneUp10StopBtn.gameObject.SetActive(false);
        }

        if (mSuccess)
        {
            // The end time is Time.time plus the clip length from Logic.GetAnimationLength. For
            // example, starting at 20.0 with a 1.5 clip gives 21.5.
            this.mEndTime = Time.time + Logic.GetAnimationLength(mManager.RuneUpAnimator, "rune_up_success");
            mManager.RuneUpAnimator.Play("rune_up_success", 0, 0);
        }
        else
        {
            this.mEndTime = Time.time + Logic.GetAnimationLength(mManager.RuneUpAnimator, "rune_up_failure");
            mManager.RuneUpAnimator.Play("rune_up_failure", 0, 0);
        }

        // Only a ten-times run refreshes the remaining-count display, once each time this state
        // starts.
        if (mIsRuneUp10)
        {
            mManager.RuneUpLeftTimesUpdate();
        }
    }

    protected override void OnUpdate()
    {
        // The first update at or after mEndTime makes the transition. A failed attempt in a
        // ten-times run calls ContinueRuneUp. A failure in a single run calls RuneUpEnd directly.
        // Every success goes through RuneUpProcedureUpSuccess, which also ends with RuneUpEnd.
        if (Time.time >= mEndTime)
        {
            if (mSuccess)
            {
                mManager.SwitchProcedure(new RuneUpProcedureUpSuccess(mManager, mPbAttrUp));
            }
            else
            {
                if (mIsRuneUp10)
                {
                    mManager.ContinueRuneUp();
                }
                else
                {
                    mManager.RuneUpEnd();
                }
            }
        }
    }

    protected override void OnEnd()
    {

    }
}

public class RuneUpProcedureUpSuccess : RuneUpProcedure
{
    private pb.rune.AttrPowerup mPbAttrUp;
    private float mEndTime;
    
    public RuneUpProcedureUpSuccess(TableRuneUp manager, pb.rune.AttrPowerup pbAttrUp) : base(manager)
    {
        this.mPbAttrUp = pbAttrUp;
    }

    /// <summary>
    /// The manager is refreshed with the server's attribute changes, and RunePowerupSuccess is
    /// dispatched before the success text clip starts.
    /// </summary>
    protected override void OnStart()
    {
        mManager.Refresh(this.mPbAttrUp);
        GlobalEvent.Dispatch(GameEvent.RunePowerupSuccess);
        mEndTime = Time.time + Logic.GetAnimationLength(mManager.RuneUpAnimator, "rune_up_success_text");
        mManager.RuneUpAnimator.Play("rune_up_success_text", 0, 0);
    }

    protected override void OnUpdate()
    {
        // Ends the flow once the text clip's length has passed. This state has no ten-times flag,
        // so a success always ends the flow.
        if (Time.time >= mEndTime)
        {
            mManager.RuneUpEnd();
        }
    }

    protected override void OnEnd()
    {

    }
}
