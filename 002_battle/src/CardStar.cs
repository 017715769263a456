using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 卡牌星级
/// </summary>
public class CardStar : MonoBehaviour
{
	public Image[] StarList;

	/// <summary>
	/// Shows the first star images with the awakened or normal star sprite; a star of zero or
	/// less hides all of them.
	/// </summary>
	public void Refresh(int star, bool awakened)
	{
		Sprite sprite = common.Logic.LoadSprite("Prefab/Icon/Common", awakened ? "card_star_awakened" : "card_star_normal");
		for (int i = 0; i < StarList.Length; i++)
		{
			if (i < star)
			{
				StarList[i].sprite = sprite;
				StarList[i].gameObject.SetActive(true);
			}
			else
			{
				StarList[i].gameObject.SetActive(false);
			}
		}

		// A star above the array length still shows every image and only logs the shortfall.
		if (StarList.Length < star)
		{
			Debugger.LogError("CardStar预设的星级数量不足，星级：" + star);
		}
	}
}
