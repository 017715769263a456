/*
 * Closes the configured panel as soon as the step starts, then shows the guide mask at the start
 * order of the newbie sorting layer.
 */
using UnityEngine;
using garravex;

public class NewbieIndicatorAutoClosePanel : NewbieIndicator
{
    private PanelId mPanelId;

    public NewbieIndicatorAutoClosePanel(PanelId panelId)
    {
        mPanelId = panelId;
    }

    protected override void OnBegin()
    {
        GameUI.Close(mPanelId);

        Singleton<NewbieGuideData>.Instance.Mask.gameObject.SetActive(true);

        int sortingOrderStart;
        // If the newbie layer has no entry, TryGetValue sets the order to 0.
        GameConfig.SortingLayer2OrderStart.TryGetValue(SortingLayer.newbie, out sortingOrderStart);
        Singleton<NewbieGuideData>.Instance.Mask.sortingOrder = sortingOrderStart;
    }
}
