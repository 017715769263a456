/*
 * Renders one daily-quest row and sends its claim request. It follows the same three-state layout
 * as the achievement row, with different data types, and also shows a remaining-time label on
 * quests still in progress. Refresh stores the quest id, reads the DbcManager.GetDailyQuest
 * record, and sets the backgrounds, marks, name labels, button and coloured description for
 * completed, claimable (CurrentValue >= RequiredValue) or in-progress. It then fills the reward
 * slots from the record's non-null rewards. OnReceiveClick sends the stored id, so Refresh must
 * have run first.
 */
using garravex;
using System.Collections.Generic;

public class DailyQuestBar : QuestBar
{
    /// <summary>
    /// Quest id from the latest Refresh, sent by OnReceiveClick. It is 0 before the first Refresh.
    /// </summary>
    private int mQuestId;

    #region QuestBar implement

    /// <summary>
    /// Asks the server to grant the stored quest's reward. The row is not changed here; a later
    /// Refresh shows the new state.
    /// </summary>
    protected override void OnReceiveClick()
    {
        Session.SendMessage(
            pb.OPCODE.QUEST_C_QUEST_GET_REWARD,
            new pb.quest.C_QUEST_GET_REWARD()
            {
                quest_id = mQuestId
            });
    }

    #endregion QuestBar implement

    #region function method

    /// <summary>
    /// Keeps only the non-null entries of the record's reward array, in their original order, so
    /// that slot i always gets the i-th real reward.
    /// </summary>
    private List<DailyQuest.Reward> GetRewardInfoList(DailyQuest dbcDailyQuest)
    {
        var rewardInfoList = new List<DailyQuest.Reward>();
        for (int i = 0; i < dbcDailyQuest.reward.Length; ++i)
        {
            DailyQuest.Reward dbcReward = dbcDailyQuest.reward[i];
            if (dbcReward != null)
            {
                rewardInfoList.Add(dbcReward);
            }
        }

        return rewardInfoList;
    }

    public void Refresh(DailyQuestInfo dailyQuestInfo)
    {
        mQuestId = dailyQuestInfo.Id;

        DailyQuest dbcDailyQuest = DbcManager.GetDailyQuest(mQuestId);

        // A completed quest hides rewards, the button and the progress area, and shows its
        // description in grey (111,111,111) without a counter.
        if (dailyQuestInfo.IsCompleted)
        {
            ReceiveBackground.SetActive(false);
            QuestingBackground.SetActive(false);
            QuestMask.SetActive(false);
            ReceiveMark.gameObject.SetActive(false);
            QuestingMark.gameObject.SetActive(false);
            CompletedMark.gameObject.SetActive(true);
            QuestRewardBarContainer.SetActive(false);
            QuestingContainer.SetActive(false);
            CompletedText.gameObject.SetActive(true);
            ReceiveBtn.gameObject.SetActive(false);
            QuestNameQuesting.gameObject.SetActive(false);
            QuestNameSubmit.gameObject.SetActive(false);
            QuestNameCompleted.gameObject.SetActive(true);
            QuestNameCompleted.text = DbcManager.GetGlobalText(dbcDailyQuest.name_lang_id);

            // {0} in the localized description is replaced by RequiredValue.
            QuestDesc.text =
                UIUtility.EncodeColor(111, 111, 111, string.Format(DbcManager.GetGlobalText(dbcDailyQuest.desc_lang_id), dailyQuestInfo.RequiredValue));
        }
        else
        {
            // Claimable as soon as CurrentValue reaches RequiredValue. For example, 3 of 3 and 4
            // of 3 both show the receive button.
            if (dailyQuestInfo.CurrentValue >= dailyQuestInfo.RequiredValue)
            {
                ReceiveBackground.SetActive(true);
                QuestingBackground.SetActive(false);
                QuestMask.SetActive(true);
                ReceiveMark.gameObject.SetActive(true);
                QuestingMark.gameObject.SetActive(false);
                CompletedMark.gameObject.SetActive(false);
                QuestRewardBarContainer.SetActive(true);
                QuestingContainer.SetActive(false);
                CompletedText.gameObject.SetActive(false);
                ReceiveBtn.gameObject.SetActive(true);
                QuestNameQuesting.gameObject.SetActive(false);
                QuestNameSubmit.gameObject.SetActive(true);
                QuestNameCompleted.gameObject.SetActive(false);
                QuestNameSubmit.text = DbcManager.GetGlobalText(dbcDailyQuest.name_lang_id);

                // The description is followed by a pink "(current/required)" counter, for example
                // "(2/5)".
                QuestDesc.text =
                    UIUtility.EncodeColor(140, 156, 172, string.Format(DbcManager.GetGlobalText(dbcDailyQuest.desc_lang_id), dailyQuestInfo.RequiredValue)) +
                    UIUtility.EncodeColor(235, 148, 156, string.Format("({0}/{1})", dailyQuestInfo.CurrentValue, dailyQuestInfo.RequiredValue));
            }
            else
            {
                ReceiveBackground.SetActive(false);
                QuestingBackground.SetActive(true);
                QuestMask.SetActive(true);
                ReceiveMark.gameObject.SetActive(false);
                QuestingMark.gameObject.SetActive(true);
                CompletedMark.gameObject.SetActive(false);
                QuestRewardBarContainer.SetActive(true);
                QuestingContainer.SetActive(true);
                CompletedText.gameObject.SetActive(false);
                ReceiveBtn.gameObject.SetActive(false);
                QuestNameQuesting.gameObject.SetActive(true);
                QuestNameSubmit.gameObject.SetActive(false);
                QuestNameCompleted.gameObject.SetActive(false);
                QuestNameQuesting.text = DbcManager.GetGlobalText(dbcDailyQuest.name_lang_id);

                // In progress uses a lighter blue (151,171,195) for the description than the
                // claimable state uses.
                QuestDesc.text =
                    UIUtility.EncodeColor(151, 171, 195, string.Format(DbcManager.GetGlobalText(dbcDailyQuest.desc_lang_id), dailyQuestInfo.RequiredValue)) +
                    UIUtility.EncodeColor(235, 148, 156, string.Format("({0}/{1})", dailyQuestInfo.CurrentValue, dailyQuestInfo.RequiredValue));
                
                // An ExpiredUtc of 0 means no expiry is set, so the remaining-time label is
                // hidden.
                if (dailyQuestInfo.ExpiredUtc == 0)
                {
                    ExpiredTime.gameObject.SetActive(false);
                }
                else
                {
                    ExpiredTime.gameObject.SetActive(true);
                    // The remaining time is computed from the player data's current UTC and the
                    // quest's expiry. It is set once per Refresh and is not updated by this row
                    // between calls.
                    ExpiredTime.text = common.Logic.GetRemainingTime(Data.PlayerDataMgr.GetUtcNow(), dailyQuestInfo.ExpiredUtc);
                }
            }
        }

        // Fills the row's reward slots in order and hides any slot past the reward count. Extra
        // rewards beyond the slot count are dropped from view.
        var rewardInfoList = GetRewardInfoList(dbcDailyQuest);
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
    }

    #endregion function method
}
