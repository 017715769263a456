/*
 * Help popup listing rune prefix descriptions in a scroll view. OnStart loads the bar prefab and
 * creates a ScrollOptimizer2 over the scroll content, with build and update callbacks and a cap of
 * 13 cells. Update drives the optimizer every frame once it exists.
 */
using commdef;
using UnityEngine;
using UnityEngine.UI;
using static Data;
using pb;
using garravex;

public class PanelRunePrefixHelp : PanelPopupLarge
{
    public Text PanelName;
    public ScrollRect InstructionScroll;
    public Button CloseBtn;
    Object mCellPrefab;

    ScrollOptimizer2 mScrollOptimizer;

    private void Update()
    {
        if (mScrollOptimizer != null)
        {
            mScrollOptimizer.Update();
        }
    }

    protected override void OnPreStart()
    {
        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);
    }

    protected override void OnStart()
    {
        CloseBtn.onClick.AddListener(OnCloseClick);
        mCellPrefab = ResourceManager.Load("Prefab/City/Card", "RunePrefixHelpBar");

        mScrollOptimizer = new ScrollOptimizer2(InstructionScroll.content, OnBuildCell, OnUpdateCell, 1);
        mScrollOptimizer.maxCell = 13;
        mScrollOptimizer.start = true;
    }

    GameObject OnBuildCell(int index)
    {
        // Returns null past index 12, which matches the 13-cell cap set in OnStart.
        return (index < 13) ? Instantiate(mCellPrefab) as GameObject : null;
    }

    void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < 13)
        {
            RunePrefixHelpBar bar = cell as RunePrefixHelpBar;
            // The cell index is offset by one into the prefix enum, so index 0 shows prefix value
            // 1 and index 12 shows value 13.
            bar.Refresh((RUNE_PREFIX)(index + 1));
        }
    }

    void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
