/*
 * Plain panel: it dispatches PanelOpen after OnStart runs, and on close it destroys itself and
 * dispatches PanelClose with its config id.
 */
using UnityEngine;

public abstract class PanelNormal : PanelBase
{
    private void Start()
    {
        OnStart();
        GlobalEvent.Dispatch(GameEvent.PanelOpen, mDbcPanel.id);
    }

    protected override void OnClose()
    {
        Destroy(gameObject);
        GlobalEvent.Dispatch(GameEvent.PanelClose, mDbcPanel.id);
    }
}
