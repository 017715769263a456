/*
 * Shows the help list and a help detail view in the same panel, swapping between them. OnStart
 * loads the HelpBar prefab and builds a ScrollOptimizer1 over the grid, with build and update
 * callbacks sized to DbcManager.Help, and Update forwards every frame to it. Tapping a bar hides
 * the list and shows HelpContent, whose return callback brings the list back.
 */
using UnityEngine;

public class TableHelp : PanelTable
{
    public UnityEngine.UI.ScrollRect HelpScroll;
    public UIGridLayoutGroup GridLayoutGroup;
    public HelpContent HelpContent;

    private Object mCellPrefab;
    private ScrollOptimizer1 mScrollOptimizer;

    private void Update()
    {
        if (mScrollOptimizer != null)
        {
            mScrollOptimizer.Update();
        }
    }

    protected override void OnStart()
    {
        HelpScroll.gameObject.SetActive(true);
        HelpContent.gameObject.SetActive(false);
        HelpContent.ReturnCallback = OnReturnClick;

        mCellPrefab = ResourceManager.Load("Prefab/City/Setting", "HelpBar");
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
        mScrollOptimizer.SetMaxCell(DbcManager.Help.Count);
        mScrollOptimizer.start = true;
    }

    private GameObject OnBuildCell(int index)
    {
        // Indices past the end of DbcManager.Help get no cell object.
        return index < DbcManager.Help.Count ? Instantiate(mCellPrefab) as GameObject : null;
    }

    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < DbcManager.Help.Count)
        {
            var helpBar = cell as HelpBar;
            helpBar.Refresh(DbcManager.Help[index]);
            helpBar.ClickCallback = OnHelpClick;
        }
    }

    private void OnHelpClick(garravex.Help dbcHelp)
    {
        HelpScroll.gameObject.SetActive(false);
        HelpContent.gameObject.SetActive(true);
        // 1.0 is the top of a ScrollRect, so each opened topic starts scrolled to its beginning
        // instead of where the last one was left.
        HelpContent.ContentScroll.verticalNormalizedPosition = 1.0f;
        HelpContent.Refresh(dbcHelp);
    }

    private void OnReturnClick()
    {
        HelpScroll.gameObject.SetActive(true);
        HelpContent.gameObject.SetActive(false);
    }
}
