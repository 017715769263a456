/*
 * Shows the loot totals and one experience slot per ally card after a battle. Start sets up four
 * currency counters and places one settlement slot per ally unit. The slots go under the 4-slot or
 * 5-slot anchor list, chosen by the battle type's card limit. The created slots are kept in a
 * list, so Begin, IsStop and Stop act on the counters and the slots together.
 */
using garravex;
using System;
using System.Collections.Generic;
using static Data;
using UnityEngine;
using UnityEngine.UI;

public class BattleEndReward : MonoBehaviour
{
    public ValueJump GoldReward;
    public ValueJump EnergyReward;
    public ValueJump DiamondReward;
    public ValueJump GloryReward;

    public RectTransform[] Ally4CardParentList;
    public RectTransform[] Ally5CardParentList;
    /// <summary>
    /// Filled in Start; Begin, IsStop and Stop act on exactly these slots.
    /// </summary>
    private List<CardSettlementSlot> mSettlementSlotList = new List<CardSettlementSlot>();

    private void Start()
    {
        BattleSettlement settlement = BattleDataMgr.Settlement;

        GoldReward.Set(0, settlement.LootGold, BattleDataMgr.Config.CardExpBarIncreaseFrame);
        EnergyReward.Set(0, settlement.LootEnergy, BattleDataMgr.Config.CardExpBarIncreaseFrame);
        DiamondReward.Set(0, settlement.LootDiamond, BattleDataMgr.Config.CardExpBarIncreaseFrame);
        GloryReward.Set(0, settlement.LootGlory, BattleDataMgr.Config.CardExpBarIncreaseFrame);
        // The glory row is hidden by deactivating the counter's parent when no glory was looted.
        GloryReward.transform.parent.gameObject.SetActive(settlement.LootGlory > 0);

		BattleType bt = DbcManager.GetBattleType (BattleDataMgr.Data.BattleType);
        // A card limit below 5 uses the 4-slot layout; a limit of 4 picks Ally4CardParentList, and
        // 5 or more picks Ally5CardParentList.
        RectTransform[] targetRectTransforms = bt.battle_card_max < 5 ? Ally4CardParentList : Ally5CardParentList;

        Vector3 scale = Vector3.one;
        Vector2 position = Vector2.zero;

        UnityEngine.Object slotPrefab = ResourceManager.Load("Prefab/Battle/Main", "CardSettlementSlot");
        Debugger.Log("卡牌获得经验：" + settlement.LootExp);

        List<UnitData> allyUnitDataList = GetAllyUnitDataList();
        // The number of slots made is the smaller of the anchor count and the ally count. For
        // example, 6 allies and 5 anchors make 5 slots and then log an error.
        for (int i = 0; i < targetRectTransforms.Length && i < allyUnitDataList.Count; i++)
        {
            GameObject slot = Instantiate(slotPrefab) as GameObject;
            slot.transform.SetParent(targetRectTransforms[i]);
            slot.transform.localScale = scale;
            slot.transform.localPosition = position;

            CardSettlementSlot slotComponent = slot.GetComponent<CardSettlementSlot>();
            // Every slot gets the same LootExp added to its own current level and experience.
            slotComponent.Set(allyUnitDataList[i].TemplateId, allyUnitDataList[i].Star, allyUnitDataList[i].Awakened, allyUnitDataList[i].Level, allyUnitDataList[i].Exp, settlement.LootExp);
            mSettlementSlotList.Add(slotComponent);
        }

        if (targetRectTransforms.Length < allyUnitDataList.Count)
        {
            Debugger.LogError("BattleReward预留的卡牌格子数量不足，数量：" + allyUnitDataList.Count);
        }
    }

    /// <summary>
    /// Collects units from every stage list in order, skipping enemies and aid units.
    /// </summary>
    private List<UnitData> GetAllyUnitDataList()
    {
        List<UnitData> unitDataList = new List<UnitData>();
        for (int i = 0; i < BattleDataMgr.Data.StageUnitDataList.Count; i++)
        {
            List<UnitData> list = BattleDataMgr.Data.StageUnitDataList[i];
            for (int j = 0; j < list.Count; j++)
            {
                UnitData data = list[j];
                if (!data.IsAlly || data.IsAid)
                    continue;
                unitDataList.Add(data);
            }
        }
        return unitDataList;
    }

    /// <summary>
    /// Plays the check sound at most once, and only if a currency counter or a card slot is
    /// animating when this is called.
    /// </summary>
    private void PlayAudio()
    {
        if (GoldReward.IsAnim || EnergyReward.IsAnim || DiamondReward.IsAnim || GloryReward.IsAnim)
        {
            SeManager.Play(PlayerDataMgr.Config.SeResultCheck);
            return;
        }

        for (int i = 0; i < mSettlementSlotList.Count; i++)
        {
            if (mSettlementSlotList[i].IsAnim)
            {
                SeManager.Play(PlayerDataMgr.Config.SeResultCheck);
                return;
            }
        }
    }

    /// <summary>
    /// Reports true only when all four counters and every card slot have stopped; with no slots,
    /// only the counters count.
    /// </summary>
    public bool IsStop()
    {
        if (!GoldReward.IsStop || !EnergyReward.IsStop || !DiamondReward.IsStop || !GloryReward.IsStop)
            return false;

        for (int i = 0; i < mSettlementSlotList.Count; i++)
        {
            if (!mSettlementSlotList[i].IsStop)
                return false;
        }
        return true;
    }

    public void Stop()
    {
        GoldReward.Stop();
        EnergyReward.Stop();
        DiamondReward.Stop();
        GloryReward.Stop();

        for (int i = 0; i < mSettlementSlotList.Count; i++)
        {
            mSettlementSlotList[i].Stop();
        }
    }

    public void Begin()
    {
        GoldReward.IsActive = true;
        EnergyReward.IsActive = true;
        DiamondReward.IsActive = true;
        GloryReward.IsActive = true;

        for (int i = 0; i < mSettlementSlotList.Count; i++)
        {
            mSettlementSlotList[i].IsActive = true;
        }

        // The sound check runs after every element has been turned active.
        PlayAudio();
    }
}
