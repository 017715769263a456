/*
 * Shows remaining fight times as a row of icons: the first remainTimes icons use one sprite and
 * the rest use another.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildFightTimes : MonoBehaviour {

  public Image[] FightTimes;

  public void Refresh(int remainTimes) {
    for (int i = 0; i < FightTimes.Length; i++) {
      FightTimes[i].sprite = common.Logic.LoadSprite("Prefab/Icon/Common", i < remainTimes ? "icon_guild_battle_fight_times_0" : "icon_guild_battle_fight_times_1");
    }

    // Logs an error when there are more times than icons to show them.
    if (FightTimes.Length < remainTimes) {
      Debugger.LogError("预设的公会战战斗次数不足，次数：" + remainTimes);
    }
  }

}
