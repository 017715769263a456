/*
 * Abstract base for the rune upgrade procedures, holding the TableRuneUp that drives them.
 */
using static Data;
using pb;

public abstract class RuneUpProcedure : Procedure
{  
    protected TableRuneUp mManager;
    public RuneUpProcedure(TableRuneUp manager)
    {
        mManager = manager;
    }
}
