/*
 * Star strip for an evaluation level. It is hidden for the legend and iron types. Otherwise every
 * star image takes that type's star sprite, the first count stars are lit white and the rest are
 * dimmed dark grey.
 */
using commdef;
using common;
using garravex;
using UnityEngine;
using UnityEngine.UI;

// 世界Boss评价星星
public class WorldBossStar : MonoBehaviour
{
    public Image[] Stars;

    /// <summary> 根据评价等级类型和星数刷新 </summary>
    public void Refresh(garravex.WorldBossLevelType levelType, int count)
    {
        switch (levelType)
        {
            case WorldBossLevelType.legend:
            case WorldBossLevelType.iron:
                gameObject.SetActive(false);
                break;
            default:
                gameObject.SetActive(true);
                var lightColor = Color.white;
                var darkColor = new Color(0.19607843f, 0.19607843f, 0.19607843f);
                for (int i = 0; i < Stars.Length; i++)
                {
                    Stars[i].sprite = Logic.GetWorldBossLevelStarIcon(levelType);
                    // With three images and a count of 2, stars 0 and 1 are white and star 2 is
                    // dark.
                    Stars[i].color = (i < count) ? lightColor : darkColor;
                }
                break;
        }
    }
}
