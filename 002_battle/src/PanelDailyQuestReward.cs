/*
 * Popup that shows the rewards of one daily quest. It mirrors the achievement reward popup but
 * reads the DailyQuest record. The quest id arrives through InvokeArgs when the panel starts. The
 * non-null rewards fill the slots in order, the level-up check follows, and OK closes the panel.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;
using garravex;

public class PanelDailyQuestReward : PanelPopupLarge
{
    public Text PanelName;

    public QuestRewardBar[] QuestRewardBarList;
    public Button OkBtn;
    public Text OkBtnName;

    #region implements
    /// <summary>
    /// Sets the title from the panel record and the OK label from the UI text table.
    /// </summary>
    protected override void OnPreStart()
    {
        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);

        OkBtnName.text = DbcManager.GetUIText(garravex.UITextTitle.btn_ok);
    }

    protected override void OnStart()
    {
        OkBtn.onClick.AddListener(OnOkClick);

        // OnOpen receives the int passed through InvokeArgs as the quest id.
        InvokeArgs<int>(OnOpen);
    }

    #endregion implements

    #region function method

    private void OnOpen(int questId)
    {
        garravex.DailyQuest dbcDailyQuest = DbcManager.GetDailyQuest(questId);

        List<DailyQuest.Reward> rewardInfoList = GetRewardInfoList(dbcDailyQuest);
        // Shows reward i in slot i and hides any slot with no matching reward.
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

        // The level-up check follows the reward display.
        common.Logic.CheckUserLevelUp();
    }

    /// <summary>
    /// Drops null reward entries while keeping their order.
    /// </summary>
    private List<garravex.DailyQuest.Reward> GetRewardInfoList(garravex.DailyQuest dbcDailyQuest)
    {
        var rewardInfoList = new List<garravex.DailyQuest.Reward>();
        for (int i = 0; i < dbcDailyQuest.reward.Length; ++i)
        {
            garravex.DailyQuest.Reward dbcReward = dbcDailyQuest.reward[i];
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
