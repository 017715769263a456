/*
 * Registers its camera as the UI camera on wake and handles debug and exit input each frame. The
 * backquote key, or five three-finger releases within 1.5 seconds, toggles logging. Two Escape
 * releases within 0.3 seconds quit the application.
 */
using UnityEngine;

public class UICamera : MonoBehaviour
{
	private void Awake()
	{
		GameUI.Camera = GetComponent<Camera>();
	}

    private int mThreeFingersTouchTimes = 0;
    private float mThreeFingersTouchStartTime = 0f;

    private float mEscapeStartTime = 0f;

    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.BackQuote))
        {
            Debugger.logEnabled = !(Debugger.logEnabled);
        }
        else if (this.IsThreeTouch())
        {
            ++mThreeFingersTouchTimes;
            // A release more than 1.5 s after the window start opens a new window counting 1;
            // reaching 5 inside the window toggles logging and resets the count.
            if (Time.time - mThreeFingersTouchStartTime > 1.5f)
            {
                mThreeFingersTouchStartTime = Time.time;
                mThreeFingersTouchTimes = 1;
            }
            else if (mThreeFingersTouchTimes >= 5)
            {
                mThreeFingersTouchStartTime = Time.time;
                mThreeFingersTouchTimes = 0;
                Debugger.logEnabled = !(Debugger.logEnabled);
            }
        }

        if(Input.GetKeyUp(KeyCode.Escape))
        {
            // The first press only records its time; a second one within 0.3 s quits.
            if (Time.time - mEscapeStartTime > 0.3f)
            {
                mEscapeStartTime = Time.time;
            }
            else
            {
                Application.Quit();
            }
        }
    }

    private bool IsThreeTouch()
    {
        if (Input.GetKeyUp(KeyCode.BackQuote))
        {
            return true;
        }

        if(Input.touchCount < 3)
        {
            return false;
        }

        // A frame counts only when there are at least three touches and every one of them is
        // ending.
        for(int i = 0; i < Input.touchCount; ++i)
        {
            if (Input.GetTouch(i).phase != TouchPhase.Ended)
            {
                return false;
            }
        }

        return true;
    }
}
