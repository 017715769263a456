/*
 * Activates one star image per star level, hides the rest, and logs an error when there are too
 * few images.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 符文星级
/// </summary>
public class RuneStar : MonoBehaviour
{
	public Image[] StarList;

	public void Refresh(int star)
	{
		for (int i = 0; i < StarList.Length; i++)
		{
			StarList[i].gameObject.SetActive(i < star);
		}

		if (StarList.Length < star)
		{
			Debugger.LogError("预设的星级数量不足，星级：" + star);
		}
	}
}
