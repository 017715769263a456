/*
 * Popup that lists a player's evolve rewards for one category. OnStart reads the category from the
 * open arguments and hands it to OnOpen. OnOpen copies the player's reward entries into
 * mRewardInfoList, sorts them by expiry and drives a ScrollOptimizer1 whose callbacks build and
 * fill EvolveRewardBar rows from that list. It then scrolls to the first unsigned entry and marks
 * every entry of the category as signed in on the player data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using pb;

public class PanelEvolveReward : PanelPopupLarge
{
    public Text PanelName;
    public ScrollRect RewardScroll;
    public UIGridLayoutGroup GridLayoutGroup;
    public Text ReceiveInstruction1;
    public Text ReceiveInstruction2;
    public Button CloseBtn;

    private UnityEngine.Object mCellPrefab          = null;
    private ScrollOptimizer1   mScrollOptimizer     = null;
    private commdef.EVOLVE_CATEGORY    mEvolveCategory;
    /// <summary>
    /// Filled in OnOpen; OnBuildCell and OnUpdateCell both index into this list.
    /// </summary>
    private List<EvolveRewardInfo.RewardInfo>  mRewardInfoList      = new List<EvolveRewardInfo.RewardInfo>();

    private void Update()
    {
        if (null != mScrollOptimizer)
        {
            mScrollOptimizer.Update();
        }
    }

    protected override void OnPreStart()
    {
        ReceiveInstruction1.text = DbcManager.GetUIText(garravex.UIText.text_evolve_reward_instruction_1);
        ReceiveInstruction2.text = DbcManager.GetUIText(garravex.UIText.text_evolve_reward_instruction_2);
    }

    protected override void OnStart()
    {
        CloseBtn.onClick.AddListener(OnCloseClick);

        InvokeArgs<commdef.EVOLVE_CATEGORY>(OnOpen);
    }

    private void OnOpen(commdef.EVOLVE_CATEGORY category)
    {
        mEvolveCategory = category;

        garravex.EvolveReward dbcReward = DbcManager.GetEvolveReward(mEvolveCategory);
        PanelName.text = DbcManager.GetGlobalText(dbcReward.name_lang_id);

        EvolveRewardInfo info;
        Data.PlayerDataMgr.User.EvolveCategory2RewardInfo.TryGetValue(mEvolveCategory, out info);
        // Index, in the player's unsorted list, of the first entry not yet signed in, or -1 when
        // every entry is signed in.
        int firstUnsigned = -1;
        for (int i = 0; i < info.RewardInfoList.Count; ++i)
        {
            EvolveRewardInfo.RewardInfo rewardInfo = info.RewardInfoList[i];
            if (-1 == firstUnsigned && !rewardInfo.SignedIn)
            {
                firstUnsigned = i;
            }
            mRewardInfoList.Add(rewardInfo);
        }
        if (1 < mRewardInfoList.Count)
        {
            mRewardInfoList.Sort(new RewardCompare());
        }

        mCellPrefab = ResourceManager.Load("Prefab/City/SignIn", "EvolveRewardBar");
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
        // One cell more than there are rewards; OnBuildCell returns null for that last index and
        // OnUpdateCell skips it.
        mScrollOptimizer.SetMaxCell(mRewardInfoList.Count + 1);
        mScrollOptimizer.start = true;

        // Scrolls down by whole rows. With a cell height of 100, spacing of 10 and firstUnsigned
        // 2, content y becomes 220. Index 0 needs no offset.
        if(firstUnsigned > 0)
        {
            Vector2 pos = RewardScroll.content.anchoredPosition;
            pos.y = (GridLayoutGroup.cellSize.y + GridLayoutGroup.spacing.y) * firstUnsigned;
            RewardScroll.content.anchoredPosition = pos;
        }

        // Marks every entry of the category as signed in on the player data, after firstUnsigned
        // has been read from it.
        SetSignedIn(mEvolveCategory);
    }

    private GameObject OnBuildCell(int index)
    {
        return index < mRewardInfoList.Count ? UnityEngine.Object.Instantiate(mCellPrefab) as GameObject : null;
    }

    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < mRewardInfoList.Count)
        {
            EvolveRewardBar signInBar = cell as EvolveRewardBar;
            signInBar.Refresh(mEvolveCategory, mRewardInfoList[index]);
        }
    }

    private class RewardCompare : IComparer<EvolveRewardInfo.RewardInfo>
    {
        public int Compare(EvolveRewardInfo.RewardInfo a, EvolveRewardInfo.RewardInfo b)
        {
            // Orders by ExpiredUtc, soonest first. List.Sort is not stable, so entries with equal
            // expiry may come out in any order.
            if (a.ExpiredUtc < b.ExpiredUtc)
                return -1;
            if (a.ExpiredUtc > b.ExpiredUtc)
                return 1;
            return 0;
        }
    }

    private void SetSignedIn(commdef.EVOLVE_CATEGORY category)
    {
        EvolveRewardInfo info;
        Data.PlayerDataMgr.User.EvolveCategory2RewardInfo.TryGetValue(category, out info);
        for(int i = 0; i < info.RewardInfoList.Count; ++i)
        {
            info.RewardInfoList[i].SignedIn = true;
        }
    }

    private void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
