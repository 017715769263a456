/*
 * Sets up one chapter entry on start. Its name comes from the chapter table. It is locked when the
 * player has no progress record for the chapter. The new-open animation and mark show until the
 * chapter is in the opened list. A row of per-difficulty clear marks is drawn from the progress
 * record.
 */
using commdef;
using static Data;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChapterCheck : UICheck
{
	[SerializeField]
	private int mChapterId;
	public Animator NewOpenAnimator;
	public GameObject NewMark;
	public RectTransform DifficultyClearMarkParent;
	public Image[] DifficultyClearMarkList;

	public int ChapterId
	{
		get
		{
			return mChapterId;
		}
	}

	private void Start()
	{
		data = this;
		garravex.Chapter chapter = DbcManager.GetChapter(mChapterId);
		SetName(DbcManager.GetGlobalText(chapter.name_lang_id));

		ChapterProgress chapterProgress;
		if (PlayerDataMgr.User.ChapterId2Progress.TryGetValue(mChapterId, out chapterProgress))
		{
			isLocked = false;
			if (PlayerDataMgr.User.FunctionOpenInfo.OpenedChapterIdList.Contains(mChapterId))
			{
				NewOpenAnimator.enabled = false;
				NewMark.SetActive(false);
			}
			else
			{
				NewOpenAnimator.enabled = true;
				NewMark.SetActive(true);
			}
			DifficultyClearMarkParent.gameObject.SetActive(true);
			List<bool> clearList = new List<bool>();
			// Builds one flag per difficulty, from normal up to but not including the max.
			// Difficulties below the recorded one count as cleared, the recorded one is cleared
			// only once Progress reaches its battle count, and higher ones are not cleared. For
			// example, a recorded second difficulty with Progress 3 of 5 battles gives true,
			// false, false and so on.
			for (DIFFICULTY difficulty = DIFFICULTY.LEVEL_NORMAL; difficulty < DIFFICULTY.LEVEL_MAX; difficulty += 1)
			{
				if (difficulty < chapterProgress.Difficulty)
				{
					clearList.Add(true);
				}
				else if (difficulty == chapterProgress.Difficulty)
				{
					garravex.Chapter.Battle battle;
					chapter.difficulty.TryGetValue(difficulty, out battle);
					clearList.Add(chapterProgress.Progress >= battle.battle_id.Length);
				}
				else
				{
					clearList.Add(false);
				}
			}
			// Any marks beyond the number of difficulty flags are hidden.
			for (int i = 0; i < DifficultyClearMarkList.Length; i += 1)
			{
				if (i < clearList.Count)
				{
					DifficultyClearMarkList[i].sprite = common.Logic.LoadSprite("Prefab/Icon/Common", clearList[i] ? "map_dungeon_difficulty_clear_mark" : "map_dungeon_difficulty_noclear_mark");
					DifficultyClearMarkList[i].gameObject.SetActive(true);
				}
				else
				{
					DifficultyClearMarkList[i].gameObject.SetActive(false);
				}
			}
		}
		else
		{
			isLocked = true;
			DifficultyClearMarkParent.gameObject.SetActive(false);
			NewOpenAnimator.enabled = false;
			NewMark.SetActive(false);
		}
	}
}
