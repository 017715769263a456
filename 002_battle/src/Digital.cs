/*
 * Shows a number as one image per decimal digit. Each digit loads the sprite named
 * representation_digit from path, and unused image slots are hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class Digital : MonoBehaviour {

	public Image[] DigitalList;

	public void Refresh(string path,string representation,int number)
	{
		string numStr = number.ToString();
		for (int i=0; i<DigitalList.Length;i++)
		{
			// For example, 305 with four slots loads the "_3", "_0" and "_5" sprites and hides the
			// fourth slot.
			if (i<numStr.Length)
			{
				DigitalList[i].sprite = common.Logic.LoadSprite(path,representation+"_"+numStr[i]);
				DigitalList[i].gameObject.SetActive(true);
			}
			else
			{
				DigitalList[i].gameObject.SetActive(false);
			}

		}

		// When there are too few slots, the extra trailing digits are not shown and the digit
		// count is logged as an error.
		if (DigitalList.Length<numStr.Length)
		{
			Debugger.LogError("预设的数字位数不足，位数："+numStr.Length);
		}
	}

	public void HideDigital()
	{
		for (int i=0; i<DigitalList.Length;i++)
		{
			DigitalList[i].gameObject.SetActive(false);
		}
	}
}
