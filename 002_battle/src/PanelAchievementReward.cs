/*
 * Popup that lists the rewards of one achievement. It labels itself from its panel record and
 * takes the achievement id through InvokeArgs. OnOpen loads the achievement, shows its non-null
 * rewards in the reward slots, and then runs the level-up check. The OK button closes the panel by
 * its panel id.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;
using garravex;

public class PanelAchievementReward : PanelPopupLarge
{
    public Text PanelName;

    public QuestRewardBar[] QuestRewardBarList;
    public Button OkBtn;
    public Text OkBtnName;

    #region implements
    /// <summary>
    /// Sets the title from the panel's record and the OK label from the shared UI text.
    /// </summary>
    protected override void OnPreStart()
    {
        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);

        OkBtnName.text = DbcManager.GetUIText(garravex.UITextTitle.btn_ok);
    }

    protected override void OnStart()
    {
        OkBtn.onClick.AddListener(OnOkClick);

        // OnOpen receives the int passed through InvokeArgs, which is used as an achievement id.
        InvokeArgs<int>(OnOpen);
    }

    #endregion implements

    #region function method

    private void OnOpen(int achievementId)
    {
        garravex.Achievement dbcAchievement = DbcManager.GetAchievementQuest(achievementId);

        // Slot i shows reward i. Slots without a reward are hidden.
        List<Achievement.Reward> rewardInfoList = GetRewardInfoList(dbcAchievement);
        for (int i = 0; i < QuestRewardBarList.Length; ++i)
        {
            if (i < rewardInfoList.Count)
            {
                QuestRewardBarList[i].gameObject.SetActive(true);
                QuestRewardBarList[i].Refresh(rewardInfoList[i]);
            }
            else
            {
                QuestRewardBarList[i].gameObject.SetActive(false);
            }
        }

        // Runs after the rewards are shown, because the displayed rewards may include experience.
        common.Logic.CheckUserLevelUp();
    }

    /// <summary>
    /// Leaves null entries out of the reward array so the slots stay packed from index 0.
    /// </summary>
    private List<garravex.Achievement.Reward> GetRewardInfoList(garravex.Achievement dbcAchievement)
    {
        var rewardInfoList = new List<garravex.Achievement.Reward>();
        for (int i = 0; i < dbcAchievement.reward.Length; ++i)
        {
            garravex.Achievement.Reward dbcReward = dbcAchievement.reward[i];
            if (dbcReward != null)
            {
                rewardInfoList.Add(dbcReward);
            }
        }

        return rewardInfoList;
    }

    private void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);
    }

    #endregion function method
}
