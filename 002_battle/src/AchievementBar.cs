/*
 * Renders one achievement row in the quest list and sends the claim request when its receive
 * button is pressed. Refresh takes the achievement's progress, looks up its static record with
 * DbcManager.GetAchievementQuest, and picks one of three looks: completed, claimable (current
 * value has reached the required value) or still in progress. Each look switches the row's
 * backgrounds, marks, name labels and buttons and writes a coloured description. The record's
 * non-null rewards then fill the row's reward slots in order. Refresh must run before a click,
 * because the claim message uses the id that Refresh stores.
 */
using garravex;

public class AchievementBar : QuestBar
{
    /// <summary>
    /// Id stored by the latest Refresh call; OnReceiveClick sends it, so it stays 0 until the row
    /// has been refreshed once.
    /// </summary>
    private int mAchievementId;

    #region QuestBar implement

    /// <summary>
    /// Sends the claim request for the stored achievement id. The reply is handled elsewhere; this
    /// row does not change until Refresh is called again.
    /// </summary>
    protected override void OnReceiveClick()
    {
        Session.SendMessage(
            pb.OPCODE.QUEST_C_ACHIEVEMENT_GET_REWARD,
            new pb.quest.C_ACHIEVEMENT_GET_REWARD()
            {
                achievement_id = mAchievementId
            });
    }

    #endregion QuestBar implement

    #region function method

    /// <summary>
    /// Copies the record's reward array and leaves out null entries, keeping their order, so a
    /// sparse array such as [gold, null, exp] gives two rewards that fill slots 0 and 1.
    /// </summary>
    private System.Collections.Generic.List<Achievement.Reward> GetRewardInfoList(garravex.Achievement dbcAchievement)
    {
        var rewardInfoList = new System.Collections.Generic.List<garravex.Achievement.Reward>();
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

    public void Refresh(AchievementInfo achievementInfo)
    {
        mAchievementId = achievementInfo.Id;

        // The same record supplies the name, the description format and the rewards for every
        // branch below.
        garravex.Achievement dbcAchievement = DbcManager.GetAchievementQuest(mAchievementId);

        // Completed takes priority over the progress check. This look hides the reward slots and
        // the receive button and greys the description.
        if (achievementInfo.IsCompleted)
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
            QuestNameCompleted.text = DbcManager.GetGlobalText(dbcAchievement.name_lang_id);

            // The localized description is a format string whose {0} receives RequiredValue. For
            // example, "Win {0} battles" with 10 becomes "Win 10 battles".
            QuestDesc.text = UIUtility.EncodeColor(111, 111, 111,
                string.Format(DbcManager.GetGlobalText(dbcAchievement.desc_lang_id), achievementInfo.RequiredValue));
        }
        else
        {
            // Reaching the requirement counts as claimable even when CurrentValue goes past it.
            // With 12 of 10 this branch runs; with 9 of 10 the in-progress branch runs.
            if (achievementInfo.CurrentValue >= achievementInfo.RequiredValue)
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
                QuestNameSubmit.text = DbcManager.GetGlobalText(dbcAchievement.name_lang_id);

                // The grey-blue description is followed by a pink "(current/required)" counter, so
                // 12 of 10 shows "(12/10)" unclamped.
                QuestDesc.text =
                    UIUtility.EncodeColor(140, 156, 172, string.Format(DbcManager.GetGlobalText(dbcAchievement.desc_lang_id), achievementInfo.RequiredValue)) +
                    UIUtility.EncodeColor(235, 148, 156, string.Format("({0}/{1})", achievementInfo.CurrentValue, achievementInfo.RequiredValue));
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
                // Only the in-progress look hides ExpiredTime explicitly. Achievements have no
                // expiry to show.
                ExpiredTime.gameObject.SetActive(false);
                CompletedText.gameObject.SetActive(false);
                ReceiveBtn.gameObject.SetActive(false);
                QuestNameQuesting.gameObject.SetActive(true);
                QuestNameSubmit.gameObject.SetActive(false);
                QuestNameCompleted.gameObject.SetActive(false);
                QuestNameQuesting.text = DbcManager.GetGlobalText(dbcAchievement.name_lang_id);

                QuestDesc.text =
                    UIUtility.EncodeColor(140, 156, 172, string.Format(DbcManager.GetGlobalText(dbcAchievement.desc_lang_id), achievementInfo.RequiredValue)) +
                    UIUtility.EncodeColor(235, 148, 156, string.Format("({0}/{1})", achievementInfo.CurrentValue, achievementInfo.RequiredValue));
            }
        }

        // Slots beyond the reward count are hidden. Rewards beyond the slot count are not shown,
        // so 5 rewards with 3 slots show only the first 3.
        var rewardInfoList = GetRewardInfoList(dbcAchievement);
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
