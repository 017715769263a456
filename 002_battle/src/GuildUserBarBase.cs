/*
 * Base for rows in the guild lists that show a user's arena standing, level, name and online
 * status. Unity's Start sets the shared online label and then calls the subclass's OnStart hook.
 * Subclasses feed in data through BaseRefresh each time a row is filled.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using static Data;
using common;
using garravex;
using pb;
using commdef;

public abstract class GuildUserBarBase : ScrollCell {

    public Text ArenaScore;
    public GameObject ArenaNo1LevelIcon;
    public ArenaStar ArenaStar;
    public Text UserLevel;
    public Text UserName;
    public Text OnlineText;
    public Text LoginTime;

    /// <summary>
    /// Runs once per instance before its first frame update; subclasses add their own setup through
    /// OnStart.
    /// </summary>
    private void Start() {
        OnlineText.text = DbcManager.GetUIText(UIText.text_logining);
        OnStart();
    }

    protected abstract void OnStart();

    protected void BaseRefresh(Int32 arenaScore, ARENA_LEVEL arenaLevel, Int32 memberLevel, String memberName, Boolean isOnline, Int64 recentLoginUtc) {
        ArenaScore.text = arenaScore.ToString();
        switch (arenaLevel) {
            case ARENA_LEVEL.AL_NONE: {   // 未上榜
                    ArenaNo1LevelIcon.SetActive(false);
                    ArenaStar.gameObject.SetActive(false);
                }
                break;
            case ARENA_LEVEL.AL_LEGEND: {    // 上位
                    ArenaNo1LevelIcon.SetActive(true);
                    ArenaStar.gameObject.SetActive(false);
                }
                break;

            // Ranked levels between these two cases show the star widget. Logic.GetArenaLevelType
            // turns the raw level into a level type and a star count.
            default: {  // 其他
                    ArenaNo1LevelIcon.SetActive(false);
                    ArenaStar.gameObject.SetActive(true);
                    Int32 starCount;
                    ArenaLevelType levelType = Logic.GetArenaLevelType(arenaLevel, out starCount);
                    ArenaStar.Refresh(levelType, starCount);
                }
                break;
        }

        UserLevel.text = "Lv." + memberLevel;
        UserName.text = memberName;
        if (isOnline) {
            OnlineText.gameObject.SetActive(true);
            LoginTime.gameObject.SetActive(false);
        } else {
            // A zero login time means no time is known, so an offline user without one shows
            // neither label.
            if (recentLoginUtc == 0L) {
                OnlineText.gameObject.SetActive(false);
                LoginTime.gameObject.SetActive(false);
            } else {
                OnlineText.gameObject.SetActive(false);
                LoginTime.gameObject.SetActive(true);
                // The elapsed time is wrapped in parentheses and put into the localized
                // recent-login template.
                LoginTime.text = string.Format(DbcManager.GetUIText(UIText.text_recent_login), string.Format("({0})", Logic.GetTimeAgo(PlayerDataMgr.GetUtcNow(), recentLoginUtc)));
            }
        }
    }
}
