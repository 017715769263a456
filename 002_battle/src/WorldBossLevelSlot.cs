/*
 * Shows an evaluation level as an icon chosen by level type plus a star strip; both the history
 * rank rows and the reward rows use it.
 */
using commdef;
using common;
using garravex;
using UnityEngine;
using UnityEngine.UI;

// 世界Boss伤害红利评价等级，包括等级名、星级，在伤害排名和奖励两部分中都有应用
public class WorldBossLevelSlot : MonoBehaviour
{
    public Image LevelIcon;
    public WorldBossStar Star;

    /// <summary> 根据世界BOSS评价等级类型和星级数刷新 </summary>
    public void Refresh(WorldBossLevelType levelType, int starCount)
    {
        LevelIcon.sprite =  Logic.GetWorldBossLevelIcon(levelType);
        Star.Refresh(levelType, starCount);
    }
}
