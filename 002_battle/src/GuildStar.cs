/*
 * Draws a guild level's star row. The legend and copper levels hide the row entirely. Every other
 * level shows all star images with that level's icon and lights the first count of them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using common;
using garravex;

public class GuildStar : MonoBehaviour {

    public Image[] Stars;

    public void Refresh(GuildLevelType levelType, Int32 count) {
        switch (levelType) {
            case GuildLevelType.legend: {    // 上位
                    gameObject.SetActive(false);
                }
                break;

            case GuildLevelType.copper: {   // 下位
                    gameObject.SetActive(false);
                }
                break;

            default: {
                    gameObject.SetActive(true);
                    Color colorLight = Color.white;
                    Color colorDark = new Color(50f / 255f, 50f / 255f, 50f / 255f);
                    for (Int32 i = 0; i < Stars.Length; ++i) {
                        Stars[i].sprite = Logic.GetGuildLevelStarIcon(levelType);
                        // With three stars and a count of 2, the first two are white and the third
                        // is dark grey. A count above the array length lights them all, and a
                        // count of zero or less lights none.
                        Stars[i].color = i < count ? colorLight : colorDark;
                    }
                }
                break;
        }
    }
}
