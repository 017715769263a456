/*
 * Shows the cards of the current exclusive summon period in a scrolling grid, and marks the ones
 * the chosen scroll type cannot summon as forbidden. Refresh stores the scroll type, updates the
 * countdown, rebuilds mExclusiveSummonInfos from the first entry of the user's StoneSummonList,
 * and then gives the new count to the ScrollOptimizer1 and redraws. The optimizer calls back into
 * OnBuildCell to instantiate ExclusiveSummonSlot prefabs and into OnUpdateCell to fill them. Both
 * callbacks check the index against the list, so they follow the count last set. Update forwards
 * each frame to the optimizer, and the help button opens the help panel with the stored scroll
 * type.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using pb;
using dbc = garravex;

/// <summary>
/// One card shown in an exclusive summon grid. IsForbidden stays false unless the card's born_star
/// fails the rule of the selected scroll type. Forbidden cards are still listed, only masked.
/// </summary>
public class ExclusiveSummonInfo
{
    public bool IsForbidden;
    public int CardTemplateId;
}

public class ExclusiveSummon : MonoBehaviour
{
    public ScrollRect SummonScroll;
    public UIGridLayoutGroup GridLayoutGroup;
    public Button HelpBtn;
    public Text SummonText;
    public Text RefreshCountdown;

    private commdef.SCROLL_TYPE mScrollType;
    private Object mCellPrefab;
    private List<ExclusiveSummonInfo> mExclusiveSummonInfos = new List<ExclusiveSummonInfo>();
    private ScrollOptimizer1 mScrollOptimizer;

    private void Update()
    {
        if(mScrollOptimizer != null)
            mScrollOptimizer.Update();
    }

    private void Awake()
    {
        mCellPrefab = ResourceManager.Load("Prefab/City/Summon", "ExclusiveSummonSlot");

        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
        mScrollOptimizer.start = true;
    }

    private void Start()
    {
        SummonText.text = DbcManager.GetUIText(garravex.UIText.text_can_summon_card);
        HelpBtn.onClick.AddListener(OnHelpClick);
    }

    private GameObject OnBuildCell(int index)
    {
        // Indices past the list get no cell (null). Otherwise a fresh copy of the prefab loaded in
        // Awake is made.
        return index < mExclusiveSummonInfos.Count ? Object.Instantiate(mCellPrefab) as GameObject : null;
    }

    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < mExclusiveSummonInfos.Count)
        {
            // The cast relies on the loaded prefab carrying an ExclusiveSummonSlot component.
            ExclusiveSummonSlot slot = cell as ExclusiveSummonSlot;
            slot.Refresh(mExclusiveSummonInfos[index]);
        }
    }

    private void BuildExclusiveSummonInfos(commdef.SCROLL_TYPE scrollType)
    {
        mExclusiveSummonInfos.Clear();
        // With no periods at all, the list stays empty after the Clear above, and Refresh then
        // sets zero cells.
        if (Data.PlayerDataMgr.User.StoneSummonList.Count == 0)
            return;

        // Only entry 0, the current period, is shown here. Later periods appear only in the help
        // panel.
        List<int> gotCardTemplateIdList = Data.PlayerDataMgr.User.StoneSummonList[0].CardTemplateIdList;
        switch (scrollType)
        {
            case commdef.SCROLL_TYPE.SCROLL_STONE:
            {
                for (int i = 0; i < gotCardTemplateIdList.Count; i++)
                {
                    mExclusiveSummonInfos.Add(new ExclusiveSummonInfo { CardTemplateId = gotCardTemplateIdList[i] });
                }
                break;
            }
            // Legend scrolls allow born_star 4 or 5. For example, a 3-star card is added with
            // IsForbidden = true.
            case commdef.SCROLL_TYPE.SCROLL_STONE_LEGEND:
            {
                for (int i = 0; i < gotCardTemplateIdList.Count; i++)
                {
                    dbc.Card dbCard = DbcManager.GetCard(gotCardTemplateIdList[i]);
                    if (dbCard.born_star == 5 || dbCard.born_star == 4)
                    {
                        mExclusiveSummonInfos.Add(new ExclusiveSummonInfo { CardTemplateId = gotCardTemplateIdList[i] });
                    }
                    else
                    {
                        mExclusiveSummonInfos.Add(new ExclusiveSummonInfo { IsForbidden = true, CardTemplateId = gotCardTemplateIdList[i] });
                    }
                }
                break;
            }
            // Breakthrough scrolls allow only born_star 5, so 4-star cards are forbidden here too.
            case commdef.SCROLL_TYPE.SCROLL_STONE_BREAKTHROUGH:
            {
                for (int i = 0; i < gotCardTemplateIdList.Count; i++)
                {
                    dbc.Card dbCard = DbcManager.GetCard(gotCardTemplateIdList[i]);
                    if (dbCard.born_star == 5)
                    {
                        mExclusiveSummonInfos.Add(new ExclusiveSummonInfo { CardTemplateId = gotCardTemplateIdList[i] });
                    }
                    else
                    {
                        mExclusiveSummonInfos.Add(new ExclusiveSummonInfo { IsForbidden = true, CardTemplateId = gotCardTemplateIdList[i] });
                    }
                }
                break;
            }
            // Any other scroll type adds nothing, leaving an empty grid.
            default:
                break;
        }
    }

    private void CountdownUpdate()
    {
        // The countdown appears only when a later period exists. It counts down to the current
        // period's ExpiredUtc. With exactly one period it is hidden.
        if (Data.PlayerDataMgr.User.StoneSummonList.Count > 1)
        {
            RefreshCountdown.gameObject.SetActive(true);

            var curItem = Data.PlayerDataMgr.User.StoneSummonList[0];
            string timeStr = common.Logic.GetRemainingTimeShort(Data.PlayerDataMgr.GetUtcNow(), curItem.ExpiredUtc);
            RefreshCountdown.text = UIUtility.EncodeColor(140, 156, 172, string.Format(DbcManager.GetUIText(garravex.UIText.text_xxx_refresh_time_remaining),
                                                                                            UIUtility.EncodeColor(140, 156, 172, timeStr)));
        }
        else
        {
            RefreshCountdown.gameObject.SetActive(false);
        }
    }

    public void Refresh(commdef.SCROLL_TYPE scrollType)
    {
        mScrollType = scrollType;

        // BuildExclusiveSummonInfos must run before SetMaxCell, because the cell count is read
        // from the rebuilt list.
        CountdownUpdate();
        BuildExclusiveSummonInfos(scrollType);

        mScrollOptimizer.SetMaxCell(mExclusiveSummonInfos.Count);
        mScrollOptimizer.UpdateCell();
    }

    private void OnHelpClick()
    {
        GameUI.Open(garravex.PanelId.exclusive_summon_help, mScrollType);
    }
}
