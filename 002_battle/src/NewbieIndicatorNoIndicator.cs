/*
 * An indicator that does nothing at start; only the inherited OnEnd applies.
 */
using UnityEngine;

public class NewbieIndicatorNoIndicator : NewbieIndicator
{
    protected override void OnBegin()
    {
    }
}
