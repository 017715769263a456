/*
 * Shows the guide mask at the newbie sorting layer's start order, or at 0 when that layer has no
 * start entry.
 */
using UnityEngine;

public class NewbieIndicatorNormal : NewbieIndicator
{
    protected override void OnBegin()
    {
        Singleton<NewbieGuideData>.Instance.Mask.gameObject.SetActive(true);

        int sortingOrderStart;
        GameConfig.SortingLayer2OrderStart.TryGetValue(SortingLayer.newbie, out sortingOrderStart);
        Singleton<NewbieGuideData>.Instance.Mask.sortingOrder = sortingOrderStart;
    }
}
