/*
 * Singleton holding the guide's mask canvas and current step, which the completer points read.
 * Initialize renders the mask through the UI camera, at plane distance 0 when orthographic and 100
 * otherwise. Clear drops both references.
 */
using UnityEngine;

public class NewbieGuideData : Singleton<NewbieGuideData>
{
	private Canvas mMask;
	private garravex.NewbieGuide mStepData;

	public Canvas Mask
	{
		get { return mMask; }
	}

	public garravex.NewbieGuide StepData
	{
		get { return mStepData; }
		set { mStepData = value; }
	}

	public void Initialize(Canvas mask)
	{
		mMask = mask;
		mMask.renderMode = RenderMode.ScreenSpaceCamera;
		mMask.worldCamera = GameUI.Camera;
		mMask.planeDistance = GameUI.Camera.orthographic ? 0 : 100;
	}

	public void Clear()
	{
		mMask = null;
		mStepData = null;
	}
}
