/*
 * Fills one row of the evolve reward list. It shows how long the reward has left and the evolved
 * card, then builds a new row of day slots from the category's table entry, one slot per
 * daily_reward element. Each slot gets the row's signed-in flag and current day.
 */
using System;
using pb;
using garravex;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class EvolveRewardBar : ScrollCell
{
    public Text ExpiredTime;
    public CardSlot EvolvedCard;
    public RectTransform EvolveRewardSlotParent;

    public void Refresh(commdef.EVOLVE_CATEGORY category, EvolveRewardInfo.RewardInfo rewardInfo)
    {
        ExpiredTime.text = common.Logic.GetRemainingTime(Data.PlayerDataMgr.GetUtcNow(), rewardInfo.ExpiredUtc);

        EvolvedCard.Refresh(rewardInfo.CardTemplateId, rewardInfo.Star, rewardInfo.Awakened, 0, false);

        garravex.EvolveReward dbcReward = DbcManager.GetEvolveReward(category);

        Vector3 localScale = Vector3.one;
        UnityEngine.Object prefab = ResourceManager.Load("Prefab/City/SignIn", "EvolveRewardSlot");
        // Slots from an earlier Refresh are removed first, so each call builds one full set.
        for (int c = EvolveRewardSlotParent.childCount - 1; c >= 0; --c)
        {
            Transform oldSlot = EvolveRewardSlotParent.GetChild(c);
            // Destroy only takes effect at the end of the frame, so the slot is detached first;
            // otherwise it would stay a child beside the new slots until then.
            oldSlot.SetParent(null);
            UnityEngine.Object.Destroy(oldSlot.gameObject);
        }
        for (int i = 0; i < dbcReward.daily_reward.Length; ++i)
        {
            garravex.EvolveReward.Reward rewardSlot = dbcReward.daily_reward[i];
            GameObject slotObj = UnityEngine.Object.Instantiate(prefab) as GameObject;
            slotObj.transform.SetParent(EvolveRewardSlotParent);
            slotObj.transform.localScale = localScale;
            slotObj.GetComponent<EvolveRewardSlot>().Set(rewardInfo.SignedIn, rewardInfo.Day, rewardSlot);
        }
    }
}
