/*
 * Opens the configured panel with optional parameters and shows the guide mask. The mask sits
 * first at a fixed order of 10000, then just below the panel's canvas once that panel reports
 * opening.
 */
using UnityEngine;
using garravex;

public class NewbieIndicatorAutoOpenPanel : NewbieIndicator
{
    private PanelId mPanelId;
    private object[] mParamList;

    public NewbieIndicatorAutoOpenPanel(PanelId panelId, object[] paramList = null)
    {
        mPanelId = panelId;
        mParamList = paramList;
    }

    protected override void OnBegin()
    {
        // Registered before GameUI.Open, so a PanelOpen raised during the open call can still
        // adjust the mask.
        this.RegisterGlobalEvent<PanelId>(GameEvent.PanelOpen, OnPanelOpen);

        Singleton<NewbieGuideData>.Instance.Mask.gameObject.SetActive(true);
        Singleton<NewbieGuideData>.Instance.Mask.sortingOrder = 10000;

        GameUI.Open(mPanelId, mParamList);
    }

    void OnPanelOpen(PanelId panelId)
    {
        if (mPanelId == panelId)
        {
            PanelBase panel = GameUI.Get(mPanelId);
            Canvas canvas = panel.GetComponent<Canvas>();
            // For example, a canvas at order 500 puts the mask at 490, so the panel draws above
            // the mask.
            Singleton<NewbieGuideData>.Instance.Mask.sortingOrder = canvas.sortingOrder - 10;
        }
    }
}
