/*
 * Base for components that report a guide-step condition. When enabled, the component parses
 * CompleteTypeName into the enum case-insensitively, only while it is still nil and logging any
 * failure. It then checks through OnUpdate immediately and every frame.
 */
using UnityEngine;

public abstract class NewbieCompleterPoint : MonoBehaviour
{
	public string CompleteTypeName;
	protected garravex.NewbieGuideCompleteType mCompleteType;

	private void OnEnable()
	{
		if (mCompleteType == garravex.NewbieGuideCompleteType.nil)
		{
			try
			{
				mCompleteType = (garravex.NewbieGuideCompleteType)System.Enum.Parse(typeof(garravex.NewbieGuideCompleteType), CompleteTypeName, true);
			}
			catch (System.Exception ex)
			{
				Debugger.LogException(ex);
			}
		}
		Update();
	}

	private void Update()
	{
		OnUpdate();
	}

	protected abstract void OnUpdate();
}
