/*
 * At Start, shows the name and base guild point reward of the guild level set in the LevelType
 * field.
 */
using commdef;
using UnityEngine;
using UnityEngine.UI;

public class GuildPointGainLevelSlot : MonoBehaviour {

  public Text LevelName;
  public Digital GuildPointGain;

  public GUILD_LEVEL LevelType;

  void Start() {
    var guildLevelInfo = DbcManager.GetGuildLevel(LevelType);

    LevelName.text = DbcManager.GetGlobalText(guildLevelInfo.name_lang_id);

    GuildPointGain.Refresh("Prefab/Icon/Common", "card_level_digital", guildLevelInfo.base_guild_point_reward);
  }

}
