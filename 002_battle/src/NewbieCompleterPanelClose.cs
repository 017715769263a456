/*
 * Finishes the step when a PanelClose event names the panel id given at construction. Closing any
 * other panel is ignored, and the step keeps waiting.
 */
using UnityEngine;
using garravex;

public class NewbieCompleterPanelClose : NewbieCompleter
{
    private PanelId mPanelId;

    public NewbieCompleterPanelClose(PanelId panelId)
    {
        mPanelId = panelId;
    }

    protected override void OnBegin()
    {
        this.RegisterGlobalEvent<PanelId>(GameEvent.PanelClose, OnPanelClose);
    }

    protected override void OnEnd()
    {
        
    }

    protected override void OnFrame()
    {
        
    }

    private void OnPanelClose(PanelId panelId)
    {
        if (panelId == mPanelId)
        {
            Completed();
        }
    }
}
