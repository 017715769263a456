/*
 * Fills one row of the weekly reward table for a given ARENA_LEVEL from its ArenaLevel row. It
 * sets the background, icon and stars, the colored name, the minimum score, the required rank
 * range and the diamond reward, and shows a marker when the level matches the player's current
 * level.
 */
using UnityEngine;
using UnityEngine.UI;
using garravex;
using static Data;
using commdef;
using pb;

public class ArenaWeeklyRewardBar : ScrollCell
{
    public Image Background = null;
    public ArenaLevelSlot LevelSlot = null;
    public Text LevelName = null;
    public Text NeedArenaPoint = null;
    public GameObject NeedRankRangeContainer = null;
    public Text NeedRankRange = null;
    public Digital DiamondReward = null;
    public GameObject MyPositionMark = null;

    public void Refresh(ARENA_LEVEL arenaLevel)
    {
        ArenaLevel level = DbcManager.GetArenaLevel(arenaLevel);

        int star;
        ArenaLevelType levelType = common.Logic.GetArenaLevelType(arenaLevel, out star);

        Background.sprite = common.Logic.GetArenaLevelBarBg(levelType);
        LevelSlot.Refresh(levelType, star);
        LevelName.text = DbcManager.GetGlobalText(level.name_lang_id);
        LevelName.color = common.Logic.GetArenaLevelColor(levelType);
        NeedArenaPoint.text = DbcManager.GetUIText(UIText.text_score) + level.score_lower_limit;
        // A rank_lower_limit of zero means the level has no rank requirement and the range is
        // hidden. Legend shows its limit alone. Other levels show a range from one past the next
        // enum value's limit up to this level's limit; for example, a next limit of 10 and this
        // limit of 50 give "11~50".
        if (level.rank_lower_limit > 0)
        {
            NeedRankRangeContainer.SetActive(true);

            if (arenaLevel == ARENA_LEVEL.AL_LEGEND)
            {
                NeedRankRange.text = level.rank_lower_limit.ToString();
            }
            else
            {
                ArenaLevel next = DbcManager.GetArenaLevel((ARENA_LEVEL)((int)arenaLevel + 1));
                NeedRankRange.text = (next.rank_lower_limit + 1) + "~" + level.rank_lower_limit;
            }
        }
        else
        {
            NeedRankRangeContainer.SetActive(false);
        }

        DiamondReward.Refresh("Prefab/Icon/Common", "card_level_digital", level.diamond_reward);

        MyPositionMark.SetActive(arenaLevel == PlayerDataMgr.User.ArenaInfo.CurrentRank.ArenaLevel);
    }
}
