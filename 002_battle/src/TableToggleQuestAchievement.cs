/*
 * Tab toggle for achievements that shows a badge with the number of claimable achievements. Each
 * frame it counts the entries that are not yet completed but whose current value has reached the
 * required value, shows that count, and hides the badge when the count is zero.
 */
using UnityEngine;
using UnityEngine.UI;
using static Data;
using pb;

public class TableToggleQuestAchievement : TableToggle
{
    public GameObject CanReceiveCountContainer;
    public Text CanReceiveCount;

    int mCount;

    void Update()
    {
        // The counter is reset every frame, so the badge always reflects the current data rather
        // than a running total.
        mCount = 0;
        foreach(var pair in PlayerDataMgr.User.AchievementId2Achievement)
        {
            if ( !pair.Value.IsCompleted && pair.Value.CurrentValue >= pair.Value.RequiredValue)
            {
                mCount++;
            }
        }
        if (mCount > 0)
        {
            CanReceiveCountContainer.SetActive(true);
            CanReceiveCount.text = mCount.ToString();
        }
        else
        {
            CanReceiveCountContainer.SetActive(false);
        }
    }
}
