/*
 * Shows one stat row as the name, the current value and the value after the upgrade, coloured by
 * whether the upgrade lowers, keeps or raises the value.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 属性值ui
/// </summary>
public class CardUpAttr : MonoBehaviour
{
	public Text AttrName;
	public Text AttrValue;
	public Text NextAttrValue;
	private Color mValueLessColor = new Color(206.0f / 255, 103.0f / 255, 100.0f / 255);
	private Color mValueEqualColor = new Color(205.0f / 255, 230.0f / 255, 240.0f / 255);
	private Color mValueGreaterColor = new Color(229.0f / 255, 222.0f / 255, 134.0f / 255);
	/// <summary>
	/// The next value is compared with the current one: lower gives the red tint, higher the yellow
	/// tint and equal the pale blue.
	/// </summary>
	private Color GetNextValueColor(int val, int nextVal)
	{
		if (nextVal < val)
			return mValueLessColor;
		else if (nextVal > val)
			return mValueGreaterColor;
		else
			return mValueEqualColor;
	}

	/// <summary>
	/// Only the label is set here, so it can be done once while Set is called on every refresh.
	/// </summary>
	public void Initialize(string attrName)
	{
        AttrName.text = attrName;
	}
	public void Set(int value, int nextVal)
	{
		AttrValue.text = value.ToString();
		NextAttrValue.color = GetNextValueColor(value, nextVal);
		NextAttrValue.text = nextVal.ToString();
	}
}
