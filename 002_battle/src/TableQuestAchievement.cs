/*
 * Achievements tab of the quest panel, shown through a recycling scroll view. On start it
 * subscribes to achievement updates and reward replies, loads the AchievementBar prefab, and
 * creates the scroll optimizer that builds and fills cells. When the tab is shown or an update
 * arrives, the list is rebuilt from the player's achievements, sorted, and pushed to the optimizer
 * as a new cell count. Reward replies play a sound and open the reward panel, or show an alert.
 */
using System.Collections.Generic;
using UnityEngine;
using static Data;
using pb;

public class TableQuestAchievement : PanelTable
{
    public UnityEngine.UI.ScrollRect AchievementScroll;
    public UIGridLayoutGroup        GridLayoutGroup;

    private Object                  mCellPrefab;
    /// <summary>
    /// Stays null until OnStart, which is why Update checks it first.
    /// </summary>
    private ScrollOptimizer1        mScrollOptimizer = null;

    /// <summary>
    /// The list is reused on each rebuild and also backs the index lookups in the cell callbacks.
    /// </summary>
    List<AchievementInfo>           mAchievementInfoList = new List<AchievementInfo>();
    
    void Update() 
    {
        if (null != mScrollOptimizer)
        {
            // The optimizer is not a MonoBehaviour, so this component ticks it each frame.
            mScrollOptimizer.Update();
        }
    }

    protected override void OnStart()
    {
        RegisterProtocolEvent<quest.S_ACHIEVEMENT_UPDATE>   (OPCODE.QUEST_S_ACHIEVEMENT_UPDATE ,   OnAchievementUpdate);
        RegisterProtocolEvent<quest.S_ACHIEVEMENT_GET_REWARD> (OPCODE.QUEST_S_ACHIEVEMENT_GET_REWARD, OnGetAchievementReward);

        mCellPrefab = ResourceManager.Load("Prefab/City/Quest", "AchievementBar");

        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
        mScrollOptimizer.start = true;
    }

    protected override void OnTableShow()
    {
        AchievementUpdate();
    }

    void OnAchievementUpdate(quest.S_ACHIEVEMENT_UPDATE msg)
    {
        AchievementUpdate();
    }

    void OnGetAchievementReward(quest.S_ACHIEVEMENT_GET_REWARD msg)
    {
        if (msg.error_code == quest.S_ACHIEVEMENT_GET_REWARD.ERROR_CODE.OK)
        {
            SeManager.Play(PlayerDataMgr.Config.SeUIQuestComplete);
            // The reward panel is opened with the achievement id from the reply.
            GameUI.Open(garravex.PanelId.achievement_reward, msg.achievement_id);
        }
        else if (msg.error_code == quest.S_ACHIEVEMENT_GET_REWARD.ERROR_CODE.NOT_READY)
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_achievement_not_complete));
        }
        else
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_unknow_error));
            Debugger.LogError("领取成就奖励失败，错误码：" + msg.error_code);
        }
    }

    /// <summary>
    /// Cells are created only for indexes inside the list; null is returned for any index past the
    /// end.
    /// </summary>
    GameObject OnBuildCell(int index)
    {
        return index < mAchievementInfoList.Count ? Instantiate(mCellPrefab) as GameObject : null;
    }

    void OnUpdateCell(int index, ScrollCell cell)
    {
        // The bound is checked because the optimizer may ask for more cells than there are
        // entries.
        if (index < mAchievementInfoList.Count)
        {
            AchievementBar achievementBar = cell as AchievementBar;
            achievementBar.Refresh(mAchievementInfoList[index]);
        }
    }

    void AchievementUpdate()
    {
        BuildAchievementInfoList();
        // The cell count must be set before UpdateCell so that refreshing does not go past the new
        // list length.
        mScrollOptimizer.SetMaxCell(mAchievementInfoList.Count);
        mScrollOptimizer.UpdateCell();
    }
    
    void BuildAchievementInfoList()
    {
        mAchievementInfoList.Clear();

        foreach (var pair in PlayerDataMgr.User.AchievementId2Achievement)
        {
            AchievementInfo achievementInfo = pair.Value;
            mAchievementInfoList.Add(achievementInfo);
        }

        // Sorting is skipped when there are fewer than two entries.
        if (mAchievementInfoList.Count > 1)
        {
            mAchievementInfoList.Sort(new AchievementCompare());
        }
    }

    /// <summary>
    /// Ordering: unclaimed achievements whose current value has reached the required value come
    /// first, then unclaimed ones not yet reached, then claimed ones, with ties broken by ascending
    /// Id. For example, id 3 reached and unclaimed, id 1 not reached, and id 2 claimed sort as 3,
    /// 1, 2.
    /// </summary>
    class AchievementCompare : IComparer<AchievementInfo>
    {
        public int Compare(AchievementInfo a, AchievementInfo b)
        {
            if (!a.IsCompleted)
            {
                if (b.IsCompleted)
                {
                    return -1;
                }
                // Both are unclaimed here, so readiness decides; if both are ready or both are
                // not, the comparison falls through to Id.
                if (a.CurrentValue >= a.RequiredValue && b.CurrentValue < b.RequiredValue)
                {
                    return -1;
                }
                if (a.CurrentValue < a.RequiredValue && b.CurrentValue >= b.RequiredValue)
                {
                    return 1;
                }
            }
            else
            {
                // a is claimed, so it sorts after any unclaimed b; two claimed entries fall
                // through to Id.
                if (!b.IsCompleted)
                {
                    return 1;
                }
            }
            if (a.Id < b.Id)
            {
                return -1;
            }
            if (a.Id > b.Id)
            {
                return 1;
            }
            return 0;
        }
    }
}
