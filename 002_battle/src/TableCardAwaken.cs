/*
 * Awaken tab of a card sheet. It shows the card's normal and awakened forms, the essences that
 * awakening needs next to what the player holds, and an awaken button. The card comes from the
 * sheet's data as a CardInfo. Showing the tab, a data change, or a successful awaken reply each
 * rerun CardUpdate from that data. An already awakened card hides the normal slot, arrow,
 * materials and button and shows a completed text instead, while the button itself only opens a
 * confirm panel.
 */
using System;
using System.Collections.Generic;
using common;
using pb;
using pb.card;
using garravex;
using UnityEngine.UI;
using UnityEngine;
using commdef;
using static Data;

/// <summary>
/// One material row: the essence type and tier, how many the player owns, and how many awakening
/// this card needs.
/// </summary>
internal class EssenceInfo
{
    public AWAKEN_MATERIAL Type;
    public ESSENCE_LEVEL Level;
    public int Count;
    public int NeedCount;
}

public class TableCardAwaken : PanelTable
{
    public CardSlot NormalCardSlot;
    public CardSlot AwakenCardSlot;
    public Image AwakenArrow;
    public AwakenInstruction AwakenInstruction;
    public Text Instruction1;
    public Text Instruction2;
    public GameObject AwakenMaterialContainer;
    public Tooltip EssenceTooltip;
    /// <summary>
    /// Fixed set of material slots. SetEssence fills them in order and hides the unused ones.
    /// </summary>
    public TooltipEssenceSlot[] AwakenMaterialList;
    public Text AwakenCompleted;
    public Button AwakenBtn;
    public Text AwakenBtnName;

    protected override void OnStart()
    {
        RegisterProtocolEvent<S_AWAKEN>(OPCODE.CARD_S_AWAKEN, OnAwakenCard);

        // 设置文本
        Instruction1.text = DbcManager.GetUIText(UIText.text_base_ability_will_improve_sharply);
        AwakenBtnName.text = DbcManager.GetUIText(UIText.btn_awaken);
        AwakenCompleted.text = DbcManager.GetUIText(UIText.text_awaken_completed);

        // 注册事件
        AwakenBtn.onClick.AddListener(OnAwakenClick);

        // 设置觉醒材料Tooltip
        for (int i = 0; i < AwakenMaterialList.Length; ++i)
        {
            AwakenMaterialList[i].EssenceTooltip = EssenceTooltip;
        }
    }

    protected override void OnTableShow()
    {
        OnTableDataChanged();
    }

    protected override void OnTableDataChanged()
    {
        // Sheet data that is null or not a CardInfo leaves the tab unchanged.
        CardInfo info = m_Sheet.data as CardInfo;
        if (null != info)
        {
            CardUpdate(info);
        }
    }

    /// <summary>
    /// Only the success code triggers a refresh; any other error code is ignored here.
    /// </summary>
    void OnAwakenCard(S_AWAKEN msg)
    {
        S_AWAKEN.ERROR_CODE code = msg.error_code;
        if (S_AWAKEN.ERROR_CODE.S_AWAKEN_SUCCEED == code)
        {
            // 刷新页面数据
            OnTableDataChanged();
        }
    }

    void CardUpdate(CardInfo cardInfo)
    {
        if (cardInfo.Awakened)
        {
            NormalCardSlot.gameObject.SetActive(false);
            AwakenArrow.gameObject.SetActive(false);
            AwakenMaterialContainer.SetActive(false);
            AwakenCompleted.gameObject.SetActive(true);
            AwakenBtn.gameObject.SetActive(false);
        }
        else
        {
            NormalCardSlot.Refresh(cardInfo.TemplateId, cardInfo.Star, cardInfo.Awakened);
            NormalCardSlot.gameObject.SetActive(true);
            AwakenArrow.gameObject.SetActive(true);
            AwakenMaterialContainer.SetActive(true);
            AwakenCompleted.gameObject.SetActive(false);
            AwakenBtn.gameObject.SetActive(true);
            SetEssence(cardInfo);
        }

        AwakenCardSlot.gameObject.SetActive(true);
        // The awakened preview is shown even for an awakened card, using the card's current star.
        AwakenCardSlot.Refresh(cardInfo.TemplateId, cardInfo.Star, true);
        AwakenInstruction.Set(cardInfo.TemplateId);
    }

    /// <summary>
    /// Looks up the owned count in the player's two-level map from material type to tier to count.
    /// A missing type or a missing tier counts as 0.
    /// </summary>
    int EssenceCount(AWAKEN_MATERIAL type, ESSENCE_LEVEL level)
    {
        Dictionary<ESSENCE_LEVEL, int> level2Count;
        int count;
        if (PlayerDataMgr.User.AwakenMaterialType2Count.TryGetValue(type, out level2Count))
        {
            if (level2Count.TryGetValue(level, out count))
            {
                return count;
            }
        }
        return 0;
    }

    /// <summary>
    /// Builds the list of needed materials in two passes: first magic essence, then the essence of
    /// the card's school. Each pass walks the tiers from HIGH up to EL_MAX and takes the needed
    /// amount from the card's born_star. Tiers that need 0 are skipped, so a card needing two magic
    /// tiers and one school tier gets 3 rows, magic first.
    /// </summary>
    void SetEssence(CardInfo card)
    {
        List<EssenceInfo> list = new List<EssenceInfo>();
        Card cardConfig = DbcManager.GetCard(card.TemplateId);

        // 魔法精髓
        AWAKEN_MATERIAL type = AWAKEN_MATERIAL.ESSENCE_MAGIC;
        for (ESSENCE_LEVEL level = ESSENCE_LEVEL.HIGH; level < ESSENCE_LEVEL.EL_MAX; ++level)
        {
            int needCount =
                DbcManager.GetAwakenMaterialCount(cardConfig.born_star, type, level);
            if (needCount > 0)
            {
                int count = EssenceCount(type, level);
                list.Add(new EssenceInfo()
                {
                    Type = type,
                    Level = level,
                    Count = count,
                    NeedCount = needCount
                });
            }
        }

        // 卡牌基础属性精髓
        switch (cardConfig.school)
        {
            case SCHOOL.SCH_LIGHT:
                type = AWAKEN_MATERIAL.ESSENCE_LIGHT;
                break;
            case SCHOOL.SCH_DARK:
                type = AWAKEN_MATERIAL.ESSENCE_DARK;
                break;
            case SCHOOL.SCH_FIRE:
                type = AWAKEN_MATERIAL.ESSENCE_FIRE;
                break;
            case SCHOOL.SCH_WATER:
                type = AWAKEN_MATERIAL.ESSENCE_WATER;
                break;
            case SCHOOL.SCH_WOOD:
                type = AWAKEN_MATERIAL.ESSENCE_WOOD;
                break;
            // An unknown school falls back to ESSENCE_NONE. The second pass still runs and adds
            // rows only where the table lists a need for that type.
            default:
                type = AWAKEN_MATERIAL.ESSENCE_NONE;
                Debugger.LogError("TableCardAwaken，卡牌属性类型未处理：" + cardConfig.school);
                break;
        }
        for (ESSENCE_LEVEL level = ESSENCE_LEVEL.HIGH; level < ESSENCE_LEVEL.EL_MAX; ++level)
        {
            int needCount =
                DbcManager.GetAwakenMaterialCount(cardConfig.born_star, type, level);
            if (needCount > 0)
            {
                int count = EssenceCount(type, level);
                list.Add(new EssenceInfo()
                {
                    Type = type,
                    Level = level,
                    Count = count,
                    NeedCount = needCount
                });
            }
        }

        // 刷新Slot
        for (int i = 0; i < AwakenMaterialList.Length; ++i)
        {
            // If the list is longer than the slot array, the extra rows are not shown and only an
            // error is logged.
            if (i < list.Count)
            {
                AwakenMaterialList[i].Set(
                    list[i].Count,
                    list[i].NeedCount,
                    list[i].Type,
                    list[i].Level);
                AwakenMaterialList[i].gameObject.SetActive(true);
            }
            else
            {
                AwakenMaterialList[i].gameObject.SetActive(false);
            }
        }
        if (AwakenMaterialList.Length < list.Count)
        {
            Debugger.LogError("TableCardAwaken预留的精髓数量不足，数量：" + list.Count);
        }
    }

    void OnAwakenClick()
    {
        // Awakening goes through a confirm panel, which receives the CardInfo.
        CardInfo info = m_Sheet.data as CardInfo;
        if (null != info)
        {
            GameUI.Open(PanelId.card_awaken_confirm, info);
        }
    }
}
