/*
 * Sheet panel that, unlike PanelNormal, dispatches PanelOpen before OnStart builds its tabs;
 * closing destroys it and dispatches PanelClose.
 */
using UnityEngine;

public abstract class PanelSheetNormal : PanelSheet
{
    private void Start()
    {
        GlobalEvent.Dispatch(GameEvent.PanelOpen, mDbcPanel.id);
        OnStart();
    }

    protected override void OnClose()
    {
        Destroy(gameObject);
        GlobalEvent.Dispatch(GameEvent.PanelClose, mDbcPanel.id);
    }
}
