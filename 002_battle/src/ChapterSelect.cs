/*
 * Exposes the chapter id that is set in the inspector on a selectable UI entry.
 */
using commdef;
using UnityEngine;

public class ChapterSelect : UISelect
{
	[SerializeField]
	private int mChapterId;

	public int ChapterId
	{
		get
		{
			return mChapterId;
		}
	}
}
