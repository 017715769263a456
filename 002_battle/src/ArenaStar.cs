/*
 * Lights the first count star images for a level type and dims the rest. Legend and iron levels
 * have no stars, so the whole object is hidden for them.
 */
using UnityEngine;
using UnityEngine.UI;
using garravex;

public class ArenaStar : MonoBehaviour
{
    public Image[] Stars = null;

    public void Refresh(ArenaLevelType levelType, int count)
    {
        switch (levelType)
        {
            case ArenaLevelType.legend:
            case ArenaLevelType.iron:
                gameObject.SetActive(false);
                break;

            default:
                gameObject.SetActive(true);

                Color lighted = Color.white;
                Color dark = new Color(50f / 255, 50f / 255, 50f / 255);
                for (int i = 0; i < Stars.Length; ++i)
                {
                    Stars[i].sprite = common.Logic.GetArenaLevelStarIcon(levelType);
                    // Indices below count are white and the rest dark grey (50/255 per channel).
                    // For example, count 2 lights indices 0 and 1, and a count above Stars.Length
                    // lights all of them.
                    Stars[i].color = (i < count) ? lighted : dark;
                }

                break;
        }        
    }
}
