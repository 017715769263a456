/*
 * Pairs a level icon with an ArenaStar row: Refresh sets the icon for the level type and forwards
 * the type and star count to Star.
 */
using UnityEngine;
using UnityEngine.UI;
using garravex;

public class ArenaLevelSlot : MonoBehaviour
{
    public Image LevelIcon = null;
    public ArenaStar Star = null;

    public void Refresh(ArenaLevelType levelType, int starCount = 0)
    {
        LevelIcon.sprite = common.Logic.GetArenaLevelIcon(levelType);
        Star.Refresh(levelType, starCount);
    }
}
