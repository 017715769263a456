/*
 * Daily quest tab of the quest panel, shown through a recycling scroll view of DailyQuestBar
 * cells. On start it subscribes to quest update, reward and reset messages, loads the prefab, and
 * creates the scroll optimizer with build and fill callbacks. Showing the tab, a quest update or a
 * reset rebuilds the list from the player's daily quests, sorts it, and resizes the optimizer.
 * Reward replies play a sound and open the reward panel on success, or show an alert.
 */
using System.Collections.Generic;
using UnityEngine;
using static Data;
using pb;

public class TableQuestDailyQuest : PanelTable
{
    public UnityEngine.UI.ScrollRect DaliyQuestScroll;
    public UIGridLayoutGroup GridLayoutGroup;

    private Object                  mCellPrefab;
    /// <summary>
    /// Null until OnStart; Update skips the tick until then.
    /// </summary>
    private ScrollOptimizer1        mScrollOptimizer = null;

    /// <summary>
    /// Rebuilt in place on each refresh, and indexed by the cell callbacks.
    /// </summary>
    List<DailyQuestInfo>            mDailyQuestInfoList = new List<DailyQuestInfo>();
    
    void Update() 
    {
        if (null != mScrollOptimizer)
        {
            // This component drives the optimizer's per-frame work by calling its Update.
            mScrollOptimizer.Update();
        }
    }

    protected override void OnStart()
    {
        RegisterProtocolEvent<quest.S_QUEST_UPDATE>      (OPCODE.QUEST_S_QUEST_UPDATE ,  OnDailyQuestUpdate);
        RegisterProtocolEvent<quest.S_QUEST_GET_REWARD>  (OPCODE.QUEST_S_QUEST_GET_REWARD ,   OnGetQuestReward);
        RegisterProtocolEvent<quest.S_QUEST_RESET>       (OPCODE.QUEST_S_QUEST_RESET,    OnDailyQuestReset);

        mCellPrefab = ResourceManager.Load("Prefab/City/Quest", "DailyQuestBar");

        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
        mScrollOptimizer.start = true;
    }
    
    protected override void OnTableShow()
    {
        DailyQuestUpdate();
    }

    void OnDailyQuestUpdate(quest.S_QUEST_UPDATE msg)
    {
        DailyQuestUpdate();
    }

    void OnGetQuestReward(quest.S_QUEST_GET_REWARD msg)
    {
        if (msg.error_code == quest.S_QUEST_GET_REWARD.ERROR_CODE.OK)
        {
            SeManager.Play(PlayerDataMgr.Config.SeUIQuestComplete);
            // The quest id from the reply selects which reward the panel shows.
            GameUI.Open(garravex.PanelId.daily_quest_reward, msg.quest_id);
        }
        else if (msg.error_code == quest.S_QUEST_GET_REWARD.ERROR_CODE.NOT_READY)
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_quest_not_complete));
        }
        else
        {
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_unknow_error));
            Debugger.LogError("领取每日任务奖励失败，错误码：" + msg.error_code);
        }
    }

    /// <summary>
    /// A reset replaces the quest set, so it triggers a full rebuild like an update does.
    /// </summary>
    void OnDailyQuestReset(quest.S_QUEST_RESET msg)
    {
        DailyQuestUpdate();
    }

	/// <summary>
	/// Returns a new cell only for an index inside the list, and null for any index beyond it.
	/// </summary>
	GameObject OnBuildCell(int index)
    {
		return index < mDailyQuestInfoList.Count ? Instantiate(mCellPrefab) as GameObject : null;
    }

	void OnUpdateCell(int index, ScrollCell cell)
    {
        // Indexes past the list end are ignored, since the optimizer can request more cells than
        // there are quests.
        if (index < mDailyQuestInfoList.Count)
        {
			DailyQuestBar dailyQuestBar = cell as DailyQuestBar;
			dailyQuestBar.Refresh(mDailyQuestInfoList[index]);
        }
    }


    void DailyQuestUpdate()
    {
		BuildDailyQuestInfoList();
		// The new count is set before UpdateCell so that cells are refreshed against the current
		// list length.
		mScrollOptimizer.SetMaxCell(mDailyQuestInfoList.Count);
		mScrollOptimizer.UpdateCell();
    }

	void BuildDailyQuestInfoList()
    {
		mDailyQuestInfoList.Clear();

        foreach (var pair in PlayerDataMgr.User.QuestId2DailyQuest)
        {
			DailyQuestInfo questInfo = pair.Value;
			mDailyQuestInfoList.Add(questInfo);
        }

		// The sort is skipped for lists with fewer than two quests.
		if ( mDailyQuestInfoList.Count > 1)
        {
			mDailyQuestInfoList.Sort(new DailyQuestCompare());
        }
    }

	/// <summary>
	/// Ordering: unclaimed quests that have reached their required value first, then unclaimed ones
	/// still in progress, then claimed ones, with equal groups ordered by ascending Id. For
	/// example, quest 5 reached and unclaimed, quest 2 in progress, and quest 1 claimed sort as 5,
	/// 2, 1.
	/// </summary>
	class DailyQuestCompare : IComparer<DailyQuestInfo>
    {
		public int Compare(DailyQuestInfo a, DailyQuestInfo b)
        {
			if (!a.IsCompleted)
            {
				if (b.IsCompleted)
                {
                    return -1;
                }
                // Both are unclaimed, so the one that has reached its target goes first; if they
                // match, Id decides.
                if (a.CurrentValue >= a.RequiredValue  && b.CurrentValue < b.RequiredValue)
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
				// A claimed a goes after an unclaimed b; if both are claimed, Id decides.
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
