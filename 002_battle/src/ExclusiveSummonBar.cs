/*
 * One row of the exclusive summon help list: a single period's cards in its own nested scrolling
 * grid of ExclusiveSummonSlot cells, plus a title and a countdown. The owning panel calls Refresh
 * with the row index, that period's entries and the previous period's expiry time. Refresh copies
 * the entries, resets the grid's cell count, then picks the title by index and shows the countdown
 * for every row but the first. The build and update callbacks index the copied list. Update
 * forwards each frame to this row's optimizer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using pb;

public class ExclusiveSummonBar : ScrollCell
{
    public Text Title;
    public Text RefreshCountdown;

    public ScrollRect ExclusiveScroll;
    public UIGridLayoutGroup GridLayoutGroup;

    private Object mCellPrefab;
    private List<ExclusiveSummonInfo> mExclusiveSummonInfos = new List<ExclusiveSummonInfo>();
    private ScrollOptimizer1 mScrollOptimizer;

    private void Awake()
    {
        mCellPrefab = ResourceManager.Load("Prefab/City/Summon", "ExclusiveSummonSlot");

        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
        mScrollOptimizer.start = true;
    }

    private void Update()
    {
        if (mScrollOptimizer != null)
            mScrollOptimizer.Update();
    }

    // lastExpiredUtc:上一次wab的时间，也是这一期缓存的开始时间
    public void Refresh(int index, List<ExclusiveSummonInfo> exclusiveSummonInfos, long lastExpiredUtc)
    {
        mExclusiveSummonInfos.Clear();
        // The entries are copied into this row's own list, so the grid callbacks read this copy
        // and not the caller's list object.
        mExclusiveSummonInfos.AddRange(exclusiveSummonInfos);

        mScrollOptimizer.SetMaxCell(mExclusiveSummonInfos.Count);
        mScrollOptimizer.UpdateCell();

        string[] ss = { DbcManager.GetUIText(garravex.UIText.text_current_can_summon_card), DbcManager.GetUIText(garravex.UIText.text_next_week), DbcManager.GetUIText(garravex.UIText.text_two_weeks_later), DbcManager.GetUIText(garravex.UIText.text_three_weeks_later) };
        // Indices 0 to 3 map to the four titles. For example, index 2 shows the "two weeks later"
        // text, and index 4 or above hides the title.
        if (index < ss.Length)
        {
            Title.gameObject.SetActive(true);
            Title.text = ss[index];
        }
        else
        {
            Title.gameObject.SetActive(false);
        }

        // 第0期不显示过期时间
        if (index == 0)
        {
            RefreshCountdown.gameObject.SetActive(false);
        }
        else
        {
            RefreshCountdown.gameObject.SetActive(true);
            // Counts down to lastExpiredUtc. The help panel passes the previous period's expiry,
            // so row 1 counts to when period 0 ends.
            string timeStr = common.Logic.GetRemainingTimeShort(Data.PlayerDataMgr.GetUtcNow(), lastExpiredUtc);
            RefreshCountdown.text = UIUtility.EncodeColor(140, 156, 172, string.Format(DbcManager.GetUIText(garravex.UIText.text_xxx_refresh_time_remaining),
                                                                                            UIUtility.EncodeColor(140, 156, 172, timeStr)));
        }
    }

    private GameObject OnBuildCell(int index)
    {
        return index < mExclusiveSummonInfos.Count ? Object.Instantiate(mCellPrefab) as GameObject : null;
    }

    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < mExclusiveSummonInfos.Count)
        {
            ExclusiveSummonSlot slot = cell as ExclusiveSummonSlot;
            slot.Refresh(mExclusiveSummonInfos[index]);
        }
    }
}
