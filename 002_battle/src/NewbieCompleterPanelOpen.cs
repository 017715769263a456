/*
 * Finishes the step when a PanelOpen event names the panel id given at construction. Opening any
 * other panel is ignored, and the step keeps waiting.
 */
using UnityEngine;
using garravex;

public class NewbieCompleterPanelOpen : NewbieCompleter
{
    private PanelId mPanelId;

    public NewbieCompleterPanelOpen(PanelId panelId)
    {
        mPanelId = panelId;
    }

    protected override void OnBegin()
    {
        this.RegisterGlobalEvent<PanelId>(GameEvent.PanelOpen, OnPanelOpen);
    }
    protected override void OnEnd()
    {
        
    }

    protected override void OnFrame()
    {
        
    }

    private void OnPanelOpen(PanelId panelId)
    {
        if (panelId == mPanelId)
        {
            Completed();
        }
    }
}
