/*
 * Tab toggle that shows a countdown for hero secrets. Each frame it finds the first secret info,
 * in list order, whose card's born star has a hero-type battle. That secret's expiry feeds a
 * LongCountdown on the text, and with no such secret the text is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class TableToggleDungeonHero : TableToggle
{
    public Text CountdownText;

    private Countdown mCountdown;
    private long mExpiredUtc;

    void Update()
    {
        mExpiredUtc = GetHeroExpiredUtc();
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

    private long GetHeroExpiredUtc()
    {
        for (var i = 0; i < Data.PlayerDataMgr.User.SecretInfoList.Count; ++i)
        {
            var secretInfo = Data.PlayerDataMgr.User.SecretInfoList[i];
            var card = DbcManager.GetCard(secretInfo.CardTemplateId);
            var secretBattles = DbcManager.GetSecretBattle(card.born_star);
            for (var j = 0; j < secretBattles.Length; ++j)
            {
                if (secretBattles[j] == null)
                {
                    continue;
                }
                if (secretBattles[j].type != commdef.SECRET_TYPE.ST_HERO)
                {
                    continue;
                }
                // The first match wins; expiries of later secrets are never checked.
                return secretInfo.ExpiredUtc;
            }
        }
        // 0 tells Update to hide the countdown text.
        return 0;
    }
}
