/*
 * Abstract base for the rune prefix procedures; it holds the TableRunePrefixTransform they drive.
 */
using static Data;
using pb;

public abstract class RunePrefixProcedure : Procedure
{
    protected TableRunePrefixTransform mManager;
    public RunePrefixProcedure(TableRunePrefixTransform manager)
    {
        mManager = manager;
    }
}
