/*
 * Shows one tower stage as one of up to twelve buttons. The button is chosen by the stage's
 * multiple (hundred, ten, five or other) and by whether the stage is cleared, open as the next
 * stage, or locked. Initialize registers the buttons into mBtnList with their click handlers.
 * Refresh builds the wanted button's GameObject name, and SetBtnActive shows only the button whose
 * name matches, so the scene's button names are part of the logic. Clicking an open or cleared
 * stage opens the formation panel for it; clicking a locked stage shows an alert.
 */
using System;
using System.Collections.Generic;
using garravex;
using commdef;
using pb;
using UnityEngine;
using UnityEngine.UI;

public class TowerStageSlot : MonoBehaviour
{
	/// 关卡数
	public Digital StageNumber;
	// 开启的一般关
	public Button StageNormalOpenedBtn;
	// 开启的五的倍数关
	public Button StageFiveOpenedBtn;
	// 开启的十的倍数关
	public Button StageTenOpenedBtn;
	// 开启的百倍关
	public Button StageHundredOpenedBtn;
	// 清除的一般关
	public Button StageNormalClearedBtn;
	// 清除的五的倍数关
	public Button StageFiveClearedBtn;
	// 清除的十的倍数关
	public Button StageTenClearedBtn;
	// 清除的百倍关
	public Button StageHundredClearedBtn;
	// 关闭的一般关
	public Button StageNormalLockedBtn;
	// 关闭的五的倍数关
	public Button StageFiveLockedBtn;
	// 关闭的十的倍数关
	public Button StageTenLockedBtn;
	// 关闭的百倍关
	public Button StageHundredLockedBtn;
    // 按钮列表
    private List<Button> mBtnList = new List<Button>();

    // 试炼塔配置信息
    private TowerBattle mDbcTowerBattle = null;

    /// <summary>
    /// 初始化
    /// </summary>
    public void Initialize()
    {
		// Cleared buttons share the opened handler, so a cleared stage can be entered again; only
		// locked buttons route to the alert.
		AddBtn(StageNormalOpenedBtn, OnStageOpenedClick);
		AddBtn(StageFiveOpenedBtn, OnStageOpenedClick);
		AddBtn(StageTenOpenedBtn, OnStageOpenedClick);
		AddBtn(StageHundredOpenedBtn, OnStageOpenedClick);
		AddBtn(StageNormalClearedBtn, OnStageOpenedClick);
		AddBtn(StageFiveClearedBtn, OnStageOpenedClick);
		AddBtn(StageTenClearedBtn, OnStageOpenedClick);
		AddBtn(StageHundredClearedBtn, OnStageOpenedClick);
		AddBtn(StageNormalLockedBtn, OnStageLockedClick);
		AddBtn(StageFiveLockedBtn, OnStageLockedClick);
		AddBtn(StageTenLockedBtn, OnStageLockedClick);
		AddBtn(StageHundredLockedBtn, OnStageLockedClick);
    }

    /// <summary>
    /// 刷新
    /// </summary>
	public void Refresh(TowerBattle dbcTowerBattle)
    {
        mDbcTowerBattle = dbcTowerBattle;
        TowerInfo.TowerProgress progress;
        // The player's progress for the stage's own difficulty decides the stage's state below.
        Data.PlayerDataMgr.User.TowerInfo.Difficulty2Progress.TryGetValue(mDbcTowerBattle.difficulty, out progress);

        string btnName = "Stage";
        // Hundred is tested first because every multiple of 100 is also a multiple of 10 and 5.
        // Stage 100 gives Hundred, 30 gives Ten, 15 gives Five, and 7 gives Normal.
        if (0 == mDbcTowerBattle.stage % 100)
        {
            btnName += "Hundred";
        }
        else if (0 == mDbcTowerBattle.stage % 10)
        {
            btnName += "Ten";
        }
        else if (0 == mDbcTowerBattle.stage % 5)
        {
            btnName += "Five";
        }
        else
        {
            btnName += "Normal";
        }

        // With progress 12, stage 12 is cleared (12 > 11) and stage 13 is open (12 == 12). Stage
        // 14 and later are locked and hide the stage number.
        if (progress.Progress > mDbcTowerBattle.stage - 1)
        {
            // The built name must equal a button object's name exactly; cleared stage buttons
            // end in "Cleared".
            btnName += "Cleared";
            StageNumber.gameObject.SetActive(true);
            StageNumber.Refresh("Prefab/Icon/Common", "card_level_digital", mDbcTowerBattle.stage);
        }
        else if (progress.Progress == mDbcTowerBattle.stage - 1)
        {
            btnName += "Opened";
            StageNumber.gameObject.SetActive(true);
            StageNumber.Refresh("Prefab/Icon/Common", "card_level_digital", mDbcTowerBattle.stage);
        }
        else
        {
            btnName += "Locked";
            StageNumber.gameObject.SetActive(false);
        }
        // For example, stage 30 with progress 12 yields StageTenLockedBtn.
        btnName += "Btn";

		SetBtnActive(btnName);
    }

    private void AddBtn(Button btn, UnityEngine.Events.UnityAction call)
    {
        // Null button fields are skipped, so mBtnList holds only assigned buttons. If the built
        // name matches no registered button, SetBtnActive hides every button.
        if (null != btn)
        {
            btn.onClick.AddListener(call);
            mBtnList.Add(btn);
        }
    }

    ///设置按钮显示
    private void SetBtnActive(string btnName)
    {
        for (int i = 0; i < mBtnList.Count; ++i)
        {
            mBtnList[i].gameObject.SetActive(btnName == mBtnList[i].name);
        }
    }

    /// <summary>
    /// 打开关卡
    /// </summary>
    private void OnStageOpenedClick()
    {
        // Before the first Refresh no stage is assigned, so the click is ignored.
        if (null == mDbcTowerBattle)
        {
            return;
        }
        // Every panel is closed first, then the formation panel opens with the stage's table id.
        GameUI.CloseAll();
        GameUI.Open(PanelId.tower_formation, mDbcTowerBattle.id);
    }

    /// <summary>
    /// 关卡被锁定
    /// </summary>
    private void OnStageLockedClick()
    {
        GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_not_clear_previous_stage_yet));
    }
}
