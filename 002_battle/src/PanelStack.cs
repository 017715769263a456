/*
 * Shared ordered list of open panels, used as a stack whose top is index 0: PushNode inserts at
 * the front, and PopNode and GetLastNode read from there. Lookups by panel id scan from the top,
 * so when ids repeat, the most recently pushed match is found.
 */
using System.Collections.Generic;

public class PanelStack : Singleton<PanelStack>
{
    private List<PanelBase> mStacks = new List<PanelBase>();

    public List<PanelBase> Stacks { get { return mStacks; } }

    /// <summary>
    /// Returns null rather than throwing when the stack is empty.
    /// </summary>
    public PanelBase PopNode()
    {
        if (mStacks.Count == 0)
        {
            return null;
        }

        PanelBase dataNode = mStacks[0];
        mStacks.RemoveAt(0);
        return dataNode;
    }

    /// <summary>
    /// Removes only the first match from the top. Example: the stack [A2, B, A1] yields A2 and
    /// leaves [B, A1]; an absent id returns null.
    /// </summary>
    public PanelBase PopNode(garravex.PanelId id)
    {
        for (int i = 0; i < mStacks.Count; i++)
        {
            if (id == mStacks[i].DbcPanel.id)
            {
                PanelBase panel = mStacks[i];
                mStacks.RemoveAt(i);
                return panel;
            }
        }

        return null;
    }

    public void PushNode(PanelBase panel)
    {
        mStacks.Insert(0, panel);
    }

    public PanelBase GetNode(garravex.PanelId id)
    {
        for (int i = 0; i < mStacks.Count; i++)
        {
            if (id == mStacks[i].DbcPanel.id)
            {
                PanelBase panel = mStacks[i];
                return panel;
            }
        }
        return null;
    }

    public PanelBase GetLastNode()
    {
        if (mStacks.Count == 0)
        {
            return null;
        }

        PanelBase dataNode = mStacks[0];
        return dataNode;
    }

    public bool Empty()
    {
        return 0 == mStacks.Count;
    }

    public void Clear()
    {
        mStacks.Clear();
    }
}
