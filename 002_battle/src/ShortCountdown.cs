/*
 * Every fixed step shows the seconds left until mExpiredUtc through Utility.TimeFormat, inserted
 * into mPrefix when it is set.
 */
using UnityEngine;
using static Data;

/// <summary>
/// 短倒计时
/// </summary>
public class ShortCountdown : Countdown
{
    void FixedUpdate()
    {
        mText.text = string.IsNullOrEmpty(mPrefix) ? Utility.TimeFormat((int)(mExpiredUtc - PlayerDataMgr.GetUtcNow())) :
            string.Format(mPrefix, Utility.TimeFormat((int)(mExpiredUtc - PlayerDataMgr.GetUtcNow())));
    }
}
