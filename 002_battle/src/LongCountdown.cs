/// <summary>
/// Each physics step rewrites the text with the time left until expiry, in long format, optionally
/// inside the prefix.
/// </summary>
public class LongCountdown : Countdown
{
    void FixedUpdate()
    {
        mText.text = string.IsNullOrEmpty(mPrefix) ? Utility.LongTimeFormat((int)(mExpiredUtc - Data.PlayerDataMgr.GetUtcNow())) : string.Format(mPrefix, Utility.LongTimeFormat((int)(mExpiredUtc - Data.PlayerDataMgr.GetUtcNow())));
    }
}
