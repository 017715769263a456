/*
 * Opens the quest panel on click. Every frame, it shows a badge with the count from
 * GetQuestReceiveCount, and hides the badge's parent object when the count is zero.
 */
using garravex;
using UnityEngine.Events;
using UnityEngine.UI;

public class QuestButton : MainButton
{
	public Text ReceiveCount;

	#region MonoBehavior functions

	private void Update()
	{
		int count = GetQuestReceiveCount();
		if(count > 0)
		{
			ReceiveCount.text = count.ToString();
			ReceiveCount.transform.parent.gameObject.SetActive(true);
		}
		else
		{
			ReceiveCount.transform.parent.gameObject.SetActive(false);
		}
	}
	
	protected override void OnStart()
	{
		MainBtn.onClick.AddListener(OnButtonClick);
	}

	protected override MainButtonId GetButtonId()
	{
		return MainButtonId.quest;
	}

	#endregion

	#region private functions

	/// <summary>
	/// Counts daily quests and achievements that are not marked completed but whose current value
	/// has reached the required value; for example, 10 of 10 counts and 9 of 10 does not.
	/// </summary>
	private int GetQuestReceiveCount()
	{
		int count = 0;

		foreach(var pair in Data.PlayerDataMgr.User.QuestId2DailyQuest)
		{
			if(false == pair.Value.IsCompleted && pair.Value.CurrentValue >= pair.Value.RequiredValue)
			{
				count += 1;
			}
		}

		foreach(var pair in Data.PlayerDataMgr.User.AchievementId2Achievement)
		{
			if(false == pair.Value.IsCompleted && pair.Value.CurrentValue >= pair.Value.RequiredValue)
			{
				count += 1;
			}
		}

		return count;
	}

	private void OnButtonClick()
	{
		GameUI.Open(PanelId.quest);
	}

	#endregion
}
