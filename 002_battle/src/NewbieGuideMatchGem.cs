/*
 * Holds references to an arrow and a finger RectTransform and has no behaviour of its own.
 */
using UnityEngine;

public class NewbieGuideMatchGem : MonoBehaviour
{
	public RectTransform Arrow;
	public RectTransform Finger;
}
