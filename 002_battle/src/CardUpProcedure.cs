/*
 * Base class for the card enhancement steps: it logs each step's type on construction and keeps
 * the PanelCardUp for subclasses.
 */
using UnityEngine;

/// <summary>
/// 卡牌强化过程
/// </summary>
public abstract class CardUpProcedure : Procedure
{
    protected PanelCardUp mManager;

    public CardUpProcedure(PanelCardUp manager)
    {
        Debugger.Log("当前英灵强化过程：" + GetType());
        mManager = manager;
    }
}
