/*
 * Base state for the mini chat. Public Start, End and Update forward to the subclass hooks, and
 * mManager gives each state access to the widget and to its sibling states.
 */
using UnityEngine;

public abstract class MiniChatProcedure
{
    protected MiniChat mManager;
    protected abstract void OnStart();
    protected abstract void OnEnd();
    protected abstract void OnUpdate();
    
    public MiniChatProcedure(MiniChat manager)
    {
        mManager = manager;
    }
    
    public void Start()
    {
        OnStart();
    }

    public void End()
    {
        OnEnd();
    }

    public void Update()
    {
        OnUpdate();
    }
}
