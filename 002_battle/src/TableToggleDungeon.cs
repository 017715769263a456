/*
 * Tab toggle that shows a countdown to when the player's progress in its configured DungeonType
 * expires. Start attaches a LongCountdown to the text. Update re-reads the expiry every frame,
 * hides the text when there is none, and otherwise passes the value to the countdown.
 */
using UnityEngine;
using UnityEngine.UI;

public class TableToggleDungeon : TableToggle
{
    public Text CountdownText;
    public commdef.DUNGEON_TYPE DungeonType;

    private Countdown mCountdown;
    private long mExpiredUtc;

    void Update()
    {
        mExpiredUtc = GetDungeonExpiredUtc();
        // 0 means the player has no progress entry for this dungeon type.
        if (0 == mExpiredUtc)
        {
            CountdownText.gameObject.SetActive(false);
        }
        else
        {
            CountdownText.gameObject.SetActive(true);
            mCountdown.ExpiredUtc = mExpiredUtc;
        }
    }

    void Start()
    {
        // Start runs before the first Update, so mCountdown exists before Update assigns to it.
        mCountdown = CountdownText.gameObject.AddComponent<LongCountdown>();
        CountdownText.gameObject.SetActive(false);
    }

    private long GetDungeonExpiredUtc()
    {
        DungeonProgress dungeonProgress;
        if (Data.PlayerDataMgr.User.DungeonType2Progress.TryGetValue(DungeonType, out dungeonProgress))
        {
            return dungeonProgress.ExpiredUtc;
        }
        return 0;
    }
}
