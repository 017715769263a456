/*
 * Steps run in order by PanelBattleLootDiscovery through SwitchProcedure to reveal the loot cell
 * the player picked. Prepare waits half a second and starts Select. Select locks the unselected
 * cells and plays the select animation on the chosen cell. Move destroys the other cells and
 * slides the chosen one to the anchor origin. Open plays its open animation, then closes the panel
 * and opens the rune panel for the selected loot rune. Each step starts the next one from OnUpdate
 * once its timer or movement finishes, and every step reads the manager's DiscoveryCells list.
 */
using UnityEngine;

public abstract class DiscoveryProcedure : Procedure
{
    /// <summary>
    /// Panel that owns the cells and the loot data and switches between these steps.
    /// </summary>
    protected PanelBattleLootDiscovery mManager;

    public DiscoveryProcedure(PanelBattleLootDiscovery manager)
    {
        mManager = manager;
    }
}

public class DiscoveryProcedureMove : DiscoveryProcedure
{
    private RuneDiscoveryCell mSelectedDiscoveryCell;

    private RectTransform mRectTrans;
    /// <summary>
    /// The speed is derived from the starting distance, so the move lasts about this long whatever
    /// the distance: a cell 300 units away moves at 3000 units per second.
    /// </summary>
    private float mMoveDuration = 0.1f;
    private float mSpeed;
    private Vector2 mTargetPos = Vector2.zero;

    public DiscoveryProcedureMove(PanelBattleLootDiscovery manager)
        : base(manager)
    {

    }

    protected override void OnStart()
    {
        for (int i = 0; i < mManager.DiscoveryCells.Count; i++)
        {
            var cell = mManager.DiscoveryCells[i];
            if (cell.IsSelected)
            {
                mSelectedDiscoveryCell = cell;
            }
            else
            {
                // Stepping i back after RemoveAt keeps the loop from skipping the cell that shifts
                // into slot i.
                Object.Destroy(cell.gameObject);
                mManager.DiscoveryCells.RemoveAt(i);
                i--;
            }
        }

        // Requires one selected cell in DiscoveryCells, since its transform is used from here on.
        mRectTrans = mSelectedDiscoveryCell.transform as RectTransform;
        mSpeed = Vector2.Distance(mRectTrans.anchoredPosition, mTargetPos) / mMoveDuration;
    }

    protected override void OnEnd()
    {
    }

    protected override void OnUpdate()
    {
        mRectTrans.anchoredPosition = Vector2.MoveTowards(mRectTrans.anchoredPosition, mTargetPos, Time.deltaTime * mSpeed);

        // MoveTowards lands exactly on the target once a step covers the remaining distance, so
        // this exact comparison does end the move.
        if (mTargetPos == mRectTrans.anchoredPosition)
        {
            mManager.SwitchProcedure(new DiscoveryProcedureOpen(mManager, mSelectedDiscoveryCell));
        }
    }
}

// 展开选中的罢花，然后显示结果
public class DiscoveryProcedureOpen : DiscoveryProcedure
{
    private float mEndTime;
    private RuneDiscoveryCell mSelectedDiscoveryCell;

    public DiscoveryProcedureOpen(PanelBattleLootDiscovery manager, RuneDiscoveryCell selectedDiscoveryCell)
        : base(manager)
    {
        mSelectedDiscoveryCell = selectedDiscoveryCell;
    }

    protected override void OnStart()
    {
        mEndTime = Time.time + common.Logic.GetAnimationLength(mSelectedDiscoveryCell.AnimatorCtrl, "rune_discovery_open");
        mSelectedDiscoveryCell.AnimatorCtrl.Play("rune_discovery_open", 0, 0f);
    }

    protected override void OnEnd()
    {
    }

    protected override void OnUpdate()
    {
        if (Time.time >= mEndTime)
        {
            // Kept in a local before the procedure is cleared and the panel is closed; the
            // selected rune is then read from this reference.
            var lootDiscovery = mManager.LootDiscovery;

            mManager.SwitchProcedure(null);
            GameUI.Close(mManager.DbcPanel.id);

            var lootRune = lootDiscovery.LootRunes[lootDiscovery.IndexSelected];
            GameUI.Open(garravex.PanelId.battle_loot_rune, lootRune);
        }
    }
}

// 等待进入选择状态
public class DiscoveryProcedurePrepare : DiscoveryProcedure
{
    private float mEndTime;

    public DiscoveryProcedurePrepare(PanelBattleLootDiscovery manager)
        : base(manager)
    {
    }

    protected override void OnStart()
    {
        // Fixed half-second pause before the selection step begins.
        mEndTime = Time.time + 0.5f;
    }

    protected override void OnEnd()
    {
    }

    protected override void OnUpdate()
    {
        if (Time.time >= mEndTime)
        {
            mManager.SwitchProcedure(new DiscoveryProcedureSelect(mManager));
        }
    }
}

// 等待选择
public class DiscoveryProcedureSelect : DiscoveryProcedure
{
    private float mEndTime;

    public DiscoveryProcedureSelect(PanelBattleLootDiscovery manager)
        : base(manager)
    {
    }

    protected override void OnStart()
    {
        for (int i = 0; i < mManager.DiscoveryCells.Count; i++)
        {
            var cell = mManager.DiscoveryCells[i];
            if (!cell.IsSelected)
            {
                cell.LockedMask.SetActive(true);
            }
            else
            {
                // Made the last sibling so the chosen cell draws above the others while it
                // animates.
                cell.transform.SetAsLastSibling();

                // Only the selected cell sets mEndTime. If no cell is selected, it stays 0 and
                // OnUpdate moves on at once.
                mEndTime = Time.time + common.Logic.GetAnimationLength(cell.AnimatorCtrl, "rune_discovery_select");
                cell.AnimatorCtrl.Play("rune_discovery_select", 0, 0f);
            }
        }
    }

    protected override void OnEnd()
    {
    }

    protected override void OnUpdate()
    {
        if (Time.time >= mEndTime)
        {
            mManager.SwitchProcedure(new DiscoveryProcedureMove(mManager));
        }
    }
}
