/*
 * Two-step procedure loop for the level-up panel. The popup step takes the next level from the
 * shared list, shows it with the energy cap increase, plays the level-up animation and sound, and
 * waits for a click after the animation ends. The fade-out step plays its animation, then either
 * starts another popup step for the remaining levels or closes the panel. Both steps share one
 * list, which shrinks by one level per popup.
 */
using garravex;
using UnityEngine;

public abstract class UserLevelUpProcedure : Procedure
{
    /// <summary>
    /// Panel whose widgets the procedure drives and whose SwitchProcedure it calls to hand off.
    /// </summary>
    protected PanelUserLevelUp mManager;

    public UserLevelUpProcedure(PanelUserLevelUp manager)
    {
        mManager = manager;
    }
}

public class UserLevelUpProcedureFadeOut : UserLevelUpProcedure
{
    private System.Collections.Generic.List<int> mLevelList;

    private float mEndTime;

    public UserLevelUpProcedureFadeOut(PanelUserLevelUp manager, System.Collections.Generic.List<int> levelList)
        : base(manager)
    {
        mLevelList = levelList;
    }

    protected override void OnStart()
    {
        // Clears the popup step's click listener, so clicks during the fade-out do nothing.
        mManager.PanelBtn.onClick.RemoveAllListeners();

        mManager.AnimatorCtrl.Play("user_level_up_fade_out", 0, 0f);
        // End time is now plus the clip length; for example, at time 12.0 with a 0.5 s clip, the
        // handoff happens on the first update at or after 12.5.
        mEndTime = Time.time + common.Logic.GetAnimationLength(mManager.AnimatorCtrl, "user_level_up_fade_out");
    }

    protected override void OnEnd()
    {
    }

    protected override void OnUpdate()
    {
        if (Time.time >= mEndTime)
        {
            // Levels left in the shared list lead to another popup; otherwise the panel closes.
            if (mLevelList.Count > 0)
            {
                mManager.SwitchProcedure(new UserLevelUpProcedurePopup(mManager, mLevelList));
            }
            else
            {
                GameUI.Close(PanelId.user_level_up);
            }
        }
    }
}

public class UserLevelUpProcedurePopup : UserLevelUpProcedure
{
    private System.Collections.Generic.List<int> mLevelList;

    private float mEndTime;

    public UserLevelUpProcedurePopup(PanelUserLevelUp manager, System.Collections.Generic.List<int> levelList)
        : base(manager)
    {
        mLevelList = levelList;
    }

    protected override void OnStart()
    {
        // Removes any earlier listener, so exactly one OnPanelClick is attached.
        mManager.PanelBtn.onClick.RemoveAllListeners();
        mManager.PanelBtn.onClick.AddListener(OnPanelClick);

        // With an empty list nothing is shown and mEndTime stays 0, so the first click fades out
        // and then closes the panel.
        if (mLevelList.Count > 0)
        {
            int lv = mLevelList[0];
            // Consuming the level here is what eventually empties the list and ends the loop.
            mLevelList.RemoveAt(0);

            mManager.Level.Refresh("Prefab/Icon/Common", "user_level_up_digital", lv);
            PlayerLevel preLv = DbcManager.GetPlayerLevel(lv - 1);
            PlayerLevel curLv = DbcManager.GetPlayerLevel(lv);
            // Shows the energy cap gain over the previous level; for example, max_vigor 60 at
            // level 10 and 62 at level 11 shows MAX+2.
            mManager.Energy.text = "MAX+" + (curLv.max_vigor - preLv.max_vigor);

            mManager.AnimatorCtrl.Play("user_level_up", 0, 0f);
            mEndTime = Time.time + common.Logic.GetAnimationLength(mManager.AnimatorCtrl, "user_level_up");

            SeManager.Play(Data.PlayerDataMgr.Config.SeUILevelUp);
        }
    }

    protected override void OnEnd()
    {
    }

    protected override void OnUpdate()
    {
    }

    void OnPanelClick()
    {
        // Clicks before the level-up animation finishes are ignored.
        if (Time.time >= mEndTime)
        {
            mManager.SwitchProcedure(new UserLevelUpProcedureFadeOut(mManager, mLevelList));
        }
    }
}
