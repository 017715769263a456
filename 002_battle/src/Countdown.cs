/*
 * Abstract base for countdown labels. It caches its required Text in Start and stores a prefix and
 * an expiry UTC value through write-only setters for subclasses to use.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public abstract class Countdown : MonoBehaviour {

    protected Text mText;
    protected string mPrefix;
    protected long mExpiredUtc;

    public string Prefix
    {
        set
        {
            mPrefix = value;
        }
    }

    public long ExpiredUtc
    {
        set
        {
            mExpiredUtc = value;
        }
    }

	// Use this for initialization
	void Start ()
    {
	    mText = GetComponent<Text>();
	}
}
