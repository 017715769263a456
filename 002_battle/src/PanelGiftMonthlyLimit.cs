/*
 * A popup for the monthly-limit pay activity. OnPreStart sets the title. OnStart loads the valid
 * gifts into a recycled scroll grid and fills in the date range and remaining purchases. Each
 * server activity update redraws the texts, replaces the gift list and resets the cell count
 * before redrawing the cells. Update drives the scroll optimizer every frame. If the player has no
 * record for this activity, Refresh closes the panel.
 */
using static Data;
using UnityEngine;
using UnityEngine.UI;
using pb;

public class PanelGiftMonthlyLimit : PanelPopupLarge
{
    public Text PanelName;
    public Text BuyInstruction;
    public Text RemainBuyTimes;
    public ScrollRect GiftScroll;
    public UIGridLayoutGroup GridLayoutGroup;
    public Button CloseBtn;
    private Object mCellPrefab;
    private System.Collections.Generic.List<garravex.PayActivity.Gift> mGiftList;
    /// <summary>
    /// Null until OnStart creates it, which is why Update checks it before use.
    /// </summary>
    private ScrollOptimizer1 mScrollOptimizer;

    private void Update()
    {
        if (mScrollOptimizer != null)
        {
            mScrollOptimizer.Update();
        }
    }

    protected override void OnPreStart()
    {
        garravex.PayActivity dbcPayActivity = DbcManager.GetPayActivity(garravex.PayActivityType.monthly_limit);
        PanelName.text = DbcManager.GetGlobalText(dbcPayActivity.name_lang_id);
    }

    protected override void OnStart()
    {
        this.RegisterProtocolEvent<activity.S_PAY_ACTIVITY_UPDATE>(OPCODE.ACTIVITY_S_PAY_ACTIVITY_UPDATE,
            OnPayActivityUpdate);
        CloseBtn.onClick.AddListener(OnCloseClick);

        garravex.PayActivity dbcPayActivity = DbcManager.GetPayActivity(garravex.PayActivityType.monthly_limit);
        mGiftList = common.Logic.GetPayActivityValidGift(dbcPayActivity);
        mCellPrefab = ResourceManager.Load("Prefab/City/GiftPackage", "MonthlyLimitGiftCell");
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
        // The cell count matches the valid gift list, and indexes past it are neither built nor
        // filled.
        mScrollOptimizer.SetMaxCell(mGiftList.Count);
        mScrollOptimizer.start = true;

        Refresh(dbcPayActivity);
    }

    private void OnPayActivityUpdate(activity.S_PAY_ACTIVITY_UPDATE msg)
    {
        garravex.PayActivity dbcPayActivity = DbcManager.GetPayActivity(garravex.PayActivityType.monthly_limit);
        Refresh(dbcPayActivity);

        // Rebuilt so that cells index the current valid gifts. SetMaxCell followed by UpdateCell
        // then redraws the existing cells against the new list.
        mGiftList = common.Logic.GetPayActivityValidGift(dbcPayActivity);
        mScrollOptimizer.SetMaxCell(mGiftList.Count);
        mScrollOptimizer.UpdateCell();
    }
    
    private GameObject OnBuildCell(int index)
    {
        // Returning null past the end of the list produces no cell for that index.
        if (index >= mGiftList.Count)
        {
            return null;
        }
        return (GameObject) Instantiate(mCellPrefab);
    }

    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < mGiftList.Count)
        {
            MonthlyLimitGiftCell giftCell = (MonthlyLimitGiftCell) cell;
            giftCell.Refresh(mGiftList[index]);
        }
    }

    private void Refresh(garravex.PayActivity dbcPayActivity)
    {
        PayActivityInfo payActivityInfo;
        // Without a player record for this activity there are no dates or counts to show, so the
        // panel closes instead.
        if (!PlayerDataMgr.User.PayActivityId2Info.TryGetValue(dbcPayActivity.id, out payActivityInfo))
        {
            OnCloseClick();
            return;
        }

        // The epoch value has unspecified kind, which ToLocalTime treats as UTC. For example, an
        // OpenUtc of 86400 is 1970-01-02 00:00 UTC and shows as 01/02 in a UTC+0 zone, while other
        // zones may shift the day.
        System.DateTime openTime = System.DateTime.Parse("1970-01-01 00:00:00")
            .AddSeconds(payActivityInfo.OpenUtc).ToLocalTime();
        System.DateTime endTime = System.DateTime.Parse("1970-01-01 00:00:00")
            .AddSeconds(payActivityInfo.EndUtc).ToLocalTime();
        string openDayText = openTime.ToString("MM/dd");
        string endDayText = endTime.ToString("MM/dd");

        string buyTimesText = string.Format(DbcManager.GetUIText(garravex.UIText.text_will_be_how_many_buy_times),
            UIUtility.EncodeColor(156, 210, 212, dbcPayActivity.buy_limit_count.ToString()));
        // The whole line gets one color, and the limit number inside it keeps its own separate
        // color.
        BuyInstruction.text = UIUtility.EncodeColor(140, 156, 172, string.Format("{0}-{1} {2}", openDayText,
            endDayText, buyTimesText));
        
        int remainingCount = GetCountRemaining(dbcPayActivity);
        RemainBuyTimes.text = string.Format(DbcManager.GetUIText(garravex.UIText.text_xxx_buy_times_remaining),
            remainingCount);
    }

    /// <summary>
    /// Adds up the bought counts across all gift numbers and subtracts the total from
    /// buy_limit_count. For example, a limit of 3 with {1:1, 2:1} gives 1. Returns 0 when there is
    /// no record. The result is not clamped, so it goes below zero if the purchases exceed the
    /// limit.
    /// </summary>
    private int GetCountRemaining(garravex.PayActivity dbcPayActivity)
    {
        PayActivityInfo payActivityInfo;
        if (!PlayerDataMgr.User.PayActivityId2Info.TryGetValue(dbcPayActivity.id, out payActivityInfo))
        {
            return 0;
        }

        int boughtCount = 0;
        foreach(System.Collections.Generic.KeyValuePair<int, int> kv in payActivityInfo.Number2BoughtCount)
        {
            boughtCount += kv.Value;
        }
        return dbcPayActivity.buy_limit_count - boughtCount;
    }
    private void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
