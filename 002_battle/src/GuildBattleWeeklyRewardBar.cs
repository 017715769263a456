/*
 * Reward row for one guild level. It reads the level's table entry and shows its badge, name and
 * color, the required rank range and the summon stone reward. It also shows a mark when this is
 * the player's current guild level.
 */
using commdef;
using UnityEngine;
using UnityEngine.UI;

public class GuildBattleWeeklyRewardBar : ScrollCell {

  public Image Background;
  public GuildLevelSlot GuildLevelSlot;
  public Text LevelName;
  public Text NeedRankRange;

  public Digital SummonStoneReward;

  public GameObject MyGuildPositionMark;

  public void Refresh(GUILD_LEVEL guildLevel) {
    var guildLevelInfo = DbcManager.GetGuildLevel(guildLevel);

    int guildLevelInFront;
    var guildLevelType = common.Logic.GetGuildLevelType(guildLevel, out guildLevelInFront);
    Background.sprite = common.Logic.GetGuildLevelBarBg(guildLevelType);
    GuildLevelSlot.Refresh(guildLevelType, guildLevelInFront);

    LevelName.text = DbcManager.GetGlobalText(guildLevelInfo.name_lang_id);
    LevelName.color = common.Logic.GetGuildLevelColor(guildLevelType);

    // A lower limit of 0 or less shows the range as a rate. Otherwise GL_LEGEND shows its own
    // limit, and other levels span from the next enum level's limit plus one; for example, 10 and
    // 50 give 11~50.
    if (guildLevelInfo.rank_lower_limit <= 0) {
      NeedRankRange.text = "~" + common.Logic.Percent(guildLevelInfo.rank_lower_rate);
    } else {
      if (guildLevel == GUILD_LEVEL.GL_LEGEND) {
        NeedRankRange.text = guildLevelInfo.rank_lower_limit.ToString();
      } else {
        var nextGuildLevelInfo = DbcManager.GetGuildLevel((GUILD_LEVEL)((int)guildLevel + 1));
        NeedRankRange.text = (nextGuildLevelInfo.rank_lower_limit + 1) + "~" + guildLevelInfo.rank_lower_limit;
      }
    }

    var config = DbcManager.GetConfig();
    // With BaseDefenser 0 the full reward shows. Otherwise it is scaled by BaseDefenser over the
    // config maximum and rounded up, e.g. 100 with 7 of 10 gives 70.
    int summonStoneReward = Data.PlayerDataMgr.GuildBattle.BattleInfo.BaseDefenser == 0
                          ? guildLevelInfo.summon_stone_reward
                          : Mathf.CeilToInt(guildLevelInfo.summon_stone_reward * ((float)Data.PlayerDataMgr.GuildBattle.BattleInfo.BaseDefenser / (float)config.guild_battle_defenser_count_max));
    SummonStoneReward.Refresh("Prefab/Icon/Common", "card_level_digital", summonStoneReward);

    MyGuildPositionMark.SetActive(guildLevel == Data.PlayerDataMgr.GuildBattle.CurrentRank.GuildLevel);
  }

}
