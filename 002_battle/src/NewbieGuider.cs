/*
 * Drives the beginner guide. It reads the player's current guide group and step, looks up that row
 * in the table data, publishes it through the shared NewbieGuideData singleton, and runs one
 * NewbieGuideStepper for it. Indicator components elsewhere read the published row every frame. A
 * completion event advances the step, sends the new progress to the server and rebuilds the
 * stepper. A server group trigger rebuilds the stepper from the current player data. A missing row
 * yields a null stepper, which ends the guide.
 */
using System;
using static Data;
using UnityEngine;

public class NewbieGuider : MonoBehaviourEx
{
    public Canvas Mask;

    private NewbieGuideStepper mCurrentStepper;

    /// <summary>
    /// Set in Awake and cleared in OnDestroyed; Initialize and Destroy check it so the prefab is
    /// only created while no guide object exists.
    /// </summary>
    private static NewbieGuider mInstance;

    private void Awake()
    {
        mInstance = this;
    }

    protected override void OnDestroyed()
    {
        // Passing null ends the running stepper without starting another, before the shared data
        // is cleared.
        SwitchStepper(null);
        Singleton<NewbieGuideData>.Instance.Clear();
        // Clearing the instance lets a later Initialize create the guide again.
        mInstance = null;
    }

    private void Start()
    {
        RegisterGlobalEvent(GameEvent.NewbieCompleted, OnCompleted);
        RegisterProtocolEvent<pb.newbie.S_GROUP_TRIGGER>(pb.OPCODE.NEWBIE_S_GROUP_TRIGGER, OnNewbieGroupTrigger);

        Debugger.LogFormat("新手引导开始：Group：{0}, Step：{1}", PlayerDataMgr.User.Newbie.NewbieGroupId, PlayerDataMgr.User.Newbie.NewbieStepId);
        // The mask is handed to the shared data before the first stepper is built, because
        // indicator points change its sorting order.
        Singleton<NewbieGuideData>.Instance.Initialize(Mask);
        NewbieGuideStepper stepper = BuildGuideStepper();
        SwitchStepper(stepper);
    }

    public static void Initialize()
    {
        if (null == mInstance)
        {
            UnityEngine.Object prefab = ResourceManager.Load("Prefab/Newbie", "NewbieGuider");
            GameObject newbiePanel = UnityEngine.Object.Instantiate(prefab) as GameObject;
            newbiePanel.transform.localScale = Vector3.one;
            newbiePanel.transform.localPosition = Vector3.zero;
        }
    }

    public static void Destroy()
    {
        if (null != mInstance)
        {
            Destroy(mInstance.gameObject);
        }
    }

    private void Update()
    {
        if (null != mCurrentStepper)
        {
            mCurrentStepper.Update();
        }
    }

    private void OnCompleted()
    {
        Debugger.LogFormat("新手引导完成：Group：{0}, Step：{1}", PlayerDataMgr.User.Newbie.NewbieGroupId, PlayerDataMgr.User.Newbie.NewbieStepId);
        // The step id is a zero-based row index, so adding one moves to the next row; the server
        // receives the incremented value.
        PlayerDataMgr.User.Newbie.NewbieStepId += 1;
        Session.SendMessage(pb.OPCODE.NEWBIE_C_SAVE_PROGRESS, new pb.newbie.C_SAVE_PROGRESS()
        {
            progress = PlayerDataMgr.User.Newbie.NewbieStepId
        });
        NewbieGuideStepper stepper = BuildGuideStepper();
        SwitchStepper(stepper);
    }

    private void OnNewbieGroupTrigger(pb.newbie.S_GROUP_TRIGGER msg)
    {
        Debugger.LogFormat("新手引导更新：Group：{0}, Step：{1}", PlayerDataMgr.User.Newbie.NewbieGroupId, PlayerDataMgr.User.Newbie.NewbieStepId);
        // The message contents are not read; the stepper is rebuilt from whatever group and step
        // the player data already holds.
        NewbieGuideStepper stepper = BuildGuideStepper();
        SwitchStepper(stepper);
    }

    private void SwitchStepper(NewbieGuideStepper stepper)
    {
        if (null != mCurrentStepper)
        {
            // The old stepper is ended before the field is replaced, so two steppers never run at
            // once.
            mCurrentStepper.End();
        }
        mCurrentStepper = stepper;
        if (null != mCurrentStepper)
        {
            Debugger.LogFormat("新手引导开始：Group：{0}, Step：{1}", PlayerDataMgr.User.Newbie.NewbieGroupId, PlayerDataMgr.User.Newbie.NewbieStepId);
            mCurrentStepper.Start();
        }
    }

    private bool IsSameStep(garravex.NewbieGuide stepData1, garravex.NewbieGuide stepData2)
    {
        if (null == stepData1)
        {
            if (null == stepData2)
                return true;
            return false;
        }
        
        if (null == stepData2)
            return false;

        return stepData1.group == stepData2.group && stepData1.step == stepData2.step;
    }

    private garravex.NewbieGuide BuildStepData()
    {
        if (PlayerDataMgr.User.Newbie.NewbieGroupId <= 0)
            return null;

        garravex.NewbieGuide[] list = DbcManager.GetNewbieGuide(PlayerDataMgr.User.Newbie.NewbieGroupId);
        // Example: for a group with 3 rows, step ids 0 to 2 return a row and step 3 returns null,
        // which ends the guide.
        if (null == list || PlayerDataMgr.User.Newbie.NewbieStepId >= list.Length)
            return null;

        garravex.NewbieGuide guideData = list[PlayerDataMgr.User.Newbie.NewbieStepId];

        return guideData;
    }

    private NewbieGuideStepper BuildGuideStepper()
    {
        // StepData is written before the stepper is created; a null row leaves StepData null, so
        // every indicator point removes its arrow.
        Singleton<NewbieGuideData>.Instance.StepData = BuildStepData();
        return null == Singleton<NewbieGuideData>.Instance.StepData ? null : new NewbieGuideStepper();
    }
}
