/*
 * Shows a guild level as its icon from common.Logic, next to a star row refreshed for the same
 * level type and count.
 */
using pb;
using UnityEngine;
using UnityEngine.UI;

public class GuildLevelSlot : MonoBehaviour
{    
    public Image LevelIcon;
    public GuildStar Star;
    
    public void Refresh(garravex.GuildLevelType levelType, int starCount)
    {
        LevelIcon.sprite = common.Logic.GetGuildLevelIcon(levelType);
        Star.Refresh(levelType, starCount);
    }
}
