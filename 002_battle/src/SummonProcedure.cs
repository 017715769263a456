/*
 * Base for summon animation stages, keeping the panel that runs them.
 */
using commdef;
using garravex;
using pb;
using UnityEngine;

public abstract class SummonProcedure : Procedure
{
    protected PanelSummon mManager;

    public SummonProcedure(PanelSummon manager)
    {
        mManager = manager;
    }
}
