/*
 * Shows the rune tab for the pb.common.Card in the sheet data. It covers activated rune sets,
 * prefix sets split into activated and unactivated name lists, six engraved rune slots and a
 * detail panel for the selected slot. The selection lives in mSelectedRuneSlotId, where RS_NONE
 * means none; slot toggles set it, and both the detail's close callback and hiding the tab clear
 * it. Show and data change both rerun the full refresh.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using static Data;
using garravex;
using pb.common;
using commdef;

/// <summary>
/// 卡牌符文界面
/// </summary>
public class TablePlayerCardRune : PanelTable
{
	// 符文前缀属性
	public Text RunePrefixSetEffectText;
	public Text[] ActivatedRunePrefixSetNames;
    public Text[] UnactivatedRunePrefixSetNames;
	// 符文套装属性
	public Text RuneSetEffectText;
	public ActivatedRuneSetSlot[] ActivatedRuneSetList;

    public EngravedRuneSlot[] EngravedRuneSlotList;
    public UIToggleGroup EngravedRuneSlotToggleGroup;
    public PlayerEngravedRuneDetail EngravedRuneDetail;

    /// <summary>
    /// Kept across refreshes so a data change still shows the same slot's detail, unless that slot
    /// no longer holds a rune.
    /// </summary>
    private RUNE_SLOT mSelectedRuneSlotId;

	protected override void OnStart()
	{
		RunePrefixSetEffectText.text =  DbcManager.GetUIText(UIText.text_rune_prefix_effect);
		RuneSetEffectText.text = DbcManager.GetUIText(UIText.text_rune_set_effect);
        EngravedRuneDetail.CloseCallback = OnCloseEngravedRuneDetailClick;

        this.BuildEngravedRuneSlots();
	}

	protected override void OnTableShow()
	{
        this.CardUpdate();
	}

    protected override void OnTableHide()
    {
        OnCloseEngravedRuneDetailClick();
    }

    protected override void OnTableDataChanged()
	{
        this.CardUpdate();
	}

    private void BuildEngravedRuneSlots()
    {
        int idx = 0;
        // Assigns RS_1 through RS_6 to list entries in order by incrementing the enum; with only
        // four entries, RS_5 logs an error and the loop stops.
        for (RUNE_SLOT id = RUNE_SLOT.RS_1; id <= RUNE_SLOT.RS_6; ++id)
        {
            if (idx >= EngravedRuneSlotList.Length)
            {
                Debugger.LogError("TablePlayerCardRune，已镶嵌的符文格子长度不足：" + EngravedRuneSlotList.Length);
                break;
            }

            EngravedRuneSlotList[idx].SlotId = id;
            // The handler casts the toggle's data argument to RUNE_SLOT to know which slot was
            // chosen.
            EngravedRuneSlotList[idx].SlotToggle.onValueChanged.AddListener(this.OnEngravedRuneSlotChanged);

            idx++;
        }
    }

    private void CardUpdate()
	{	
		this.RefreshActivatedRuneSet();
		this.RefreshActivatedPrefixRuneSet();
		this.RefreshEngravedRuneSlot();
		this.RefreshEngravedRuneDetail();
	}

	private void RefreshActivatedRuneSet()
	{
		if (null == m_Sheet.data)
		{
			return;
		}

		pb.common.Card card = m_Sheet.data as pb.common.Card;
		List<RUNE_TYPE> runeTypes = common.Logic.GetActivatedRuneType(card.rune);
		for (int i = 0; i < ActivatedRuneSetList.Length; ++i)
		{
			// Entries past the activated types get RUNE_NONE, so three entries and one active type
			// give that type followed by two RUNE_NONE.
			ActivatedRuneSetList[i].Refresh(i < runeTypes.Count ? runeTypes[i] : RUNE_TYPE.RUNE_NONE);
		}
	}

	private void RefreshActivatedPrefixRuneSet()
	{
		if (null == m_Sheet.data)
		{
			return;
		}

		pb.common.Card card = m_Sheet.data as pb.common.Card;

        List<ActivatedRunePrefixInfo> prefixList = common.Logic.GetActivatedRunePrefixInfo(card.rune);
		int i = 0;
		int iActivated = 0;
        int iUnactivated = 0;
        // Each prefix goes to the next free name in its list as name(count/max), such as (2/4);
        // names left over after the loop are hidden.
        for (; i < prefixList.Count; ++i)
		{	
			garravex.RunePrefix prefix = DbcManager.GetRunePrefix(prefixList[i].PrefixType);
            if (prefixList[i].IsActivated)
            {
				ActivatedRunePrefixSetNames[iActivated].gameObject.SetActive(true);
				ActivatedRunePrefixSetNames[iActivated].text =  DbcManager.GetGlobalText(prefix.name_lang_id) + string.Format("({0}/{1})", prefixList[i].Count, prefixList[i].MaxCount);
                iActivated++;
            }
            else
            {
				UnactivatedRunePrefixSetNames[iUnactivated].gameObject.SetActive(true);
				UnactivatedRunePrefixSetNames[iUnactivated].text = DbcManager.GetGlobalText(prefix.name_lang_id) + string.Format("({0}/{1})", prefixList[i].Count, prefixList[i].MaxCount);
				iUnactivated++;
            }
        }

        for (i = iActivated; i < ActivatedRunePrefixSetNames.Length; ++i)
        {
            ActivatedRunePrefixSetNames[i].gameObject.SetActive(false);
        }
        for (i = iUnactivated; i < UnactivatedRunePrefixSetNames.Length; ++i)
        {
            UnactivatedRunePrefixSetNames[i].gameObject.SetActive(false);
        }
    }

	private void RefreshEngravedRuneSlot()
	{
		for (int i = 0; i < EngravedRuneSlotList.Length; ++i)
		{
			pb.common.Rune rune = GetRune(EngravedRuneSlotList[i].SlotId);
			if (null == rune)
			{
				// Empty slots draw as RUNE_NONE with GENERAL quality and keep their toggle state.
				EngravedRuneSlotList[i].Refresh(RUNE_TYPE.RUNE_NONE, RUNE_QUALITY.GENERAL);
			}
			else
			{
				RUNE_QUALITY quality = ServerMessageHandler.BuildRuneQuality(rune.data.extra_attr);
				EngravedRuneSlotList[i].Refresh(rune.data.type, quality);
				// Only filled slots have their toggle synced to the stored selection.
				EngravedRuneSlotList[i].SlotToggle.isOn = (mSelectedRuneSlotId == EngravedRuneSlotList[i].SlotId);
			}
		}
	}

	private void RefreshEngravedRuneDetail()
	{
		if (RUNE_SLOT.RS_NONE == mSelectedRuneSlotId)
		{
            EngravedRuneDetail.gameObject.SetActive(false);
            return;
		}

		pb.common.Rune rune = GetRune(mSelectedRuneSlotId);
		// A selected slot that lost its rune in a data change clears the selection and hides the
		// detail.
		if (null == rune)
		{
			mSelectedRuneSlotId = RUNE_SLOT.RS_NONE;
            EngravedRuneDetail.gameObject.SetActive(false);
            return;
		}

		EngravedRuneDetail.Refresh(rune);
    }
	
	private pb.common.Rune GetRune(RUNE_SLOT slot)
	{
		if (null == m_Sheet.data)
		{
			return null;
		}

		pb.common.Card card = m_Sheet.data as pb.common.Card;
		pb.common.Rune runeData = null;
		// Returns the first rune whose position matches, or null when none matches or data is
		// absent.
		for (int i = 0; i < card.rune.Count; ++i)
		{
			if (slot == card.rune[i].data.position)
			{
				runeData = card.rune[i];
				break;
			}
		}
		return runeData;
	}

	private void OnEngravedRuneSlotChanged(bool value, object data)
	{
		// Only switching a toggle on is handled; switching it off leaves the selection for the
		// close path to clear.
		if (value)
		{
			mSelectedRuneSlotId = (RUNE_SLOT)data;
			pb.common.Rune rune = GetRune(mSelectedRuneSlotId);
			if (null == rune)
			{
				mSelectedRuneSlotId = RUNE_SLOT.RS_NONE;
				EngravedRuneDetail.gameObject.SetActive(false);
				return;
			}

            EngravedRuneDetail.gameObject.SetActive(true);
			EngravedRuneDetail.Refresh(rune);
		}
	}

    private void OnCloseEngravedRuneDetailClick()
    {
        EngravedRuneDetail.gameObject.SetActive(false);
        mSelectedRuneSlotId = RUNE_SLOT.RS_NONE;
        // Turning all toggles off lets the next show start with no slot selected.
        EngravedRuneSlotToggleGroup.SetAllTogglesOff();
    }
}
