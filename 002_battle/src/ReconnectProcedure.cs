/*
 * Base for reconnect steps; holds the Reconnecter that switches between them.
 */
using UnityEngine;

public abstract class ReconnectProcedure : Procedure
{
    protected Reconnecter mController;

    public ReconnectProcedure(Reconnecter controller)
    {
        mController = controller;
    }
}
