/*
 * Arena NPC tab toggle that counts the NPCs marked Ready every frame and shows that number in a
 * badge. The badge is hidden when none are ready.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// FileName:TableToggleArenaNpc.cs
/// Description:竞技场NPC界面标签
/// Time:2015/8/21 14:58:43
/// </summary>
public class TableToggleArenaNpc : TableToggle
{
    public GameObject NpcCountContainer;
    public Text NpcCount;

    private int mCount;

    void Update()
    {
        // Reset each frame so the count reflects only the current state.
        mCount = 0;
        foreach (var item in Data.PlayerDataMgr.User.ArenaInfo.NpcId2Info)
        {
            if (item.Value.Ready)
            {
                mCount++;
            }
        }

        if (mCount > 0)
        {
            NpcCountContainer.SetActive(true);
            NpcCount.text = mCount.ToString();
        }
        else
        {
            NpcCountContainer.SetActive(false);
        }
    }
}
