/*
 * Fills one scroll row that holds two usage bars. When the first entry is rank 1, the second bar
 * is hidden and its info ignored, so the top card sits alone on its row.
 */
using garravex;
using UnityEngine;
using UnityEngine.UI;

public class DungeonCardUsedBarContainer : ScrollCell
{
    public DungeonCardUsedBar CardUsedBar1;

    public DungeonCardUsedBar CardUsedBar2;

    public void Refresh(CardUsedInfo cardUsedInfo1, CardUsedInfo cardUsedInfo2)
    {
        CardUsedBar1.Refresh(cardUsedInfo1);

        if (cardUsedInfo1.Rank == 1)
        {
            CardUsedBar2.gameObject.SetActive(false);
        }
        else
        {
            CardUsedBar2.gameObject.SetActive(true);

            CardUsedBar2.Refresh(cardUsedInfo2);
        }
    }
}
