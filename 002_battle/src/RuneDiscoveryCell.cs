/*
 * Shows one rune offered in a discovery list. Refresh stores whether the cell is selected and
 * shows the rune's slot icon. It shows a mark when the rune came from discovery, and colors and
 * outlines the rune's full name by quality.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using garravex;
using battle;
using common;
using static Data;

public class RuneDiscoveryCell : MonoBehaviour
{
    public Animator AnimatorCtrl;
    public NormalRuneSlot NormalRuneSlot;
    public Text RuneName;
    public GameObject DiscoveryMark;
    public GameObject LockedMask;

    private bool mIsSelected;

    public bool IsSelected
    {
        get { return mIsSelected; }
    }

    public void Refresh(LootRune lootRune, bool isSelected)
    {
        mIsSelected = isSelected;

        RuneData runeData = lootRune.RuneInfo.Data;
        NormalRuneSlot.Refresh(runeData.SlotId, runeData.Type, runeData.Quality, runeData.Star, runeData.Level);
        DiscoveryMark.SetActive(lootRune.FromDiscovery);

        RuneName.color = Logic.GetRuneColor(runeData.Quality);
        // RuneName must carry an Outline component, which takes its effect color from the rune
        // quality.
        RuneName.GetComponent<Outline>().effectColor = Logic.GetRuneOutline(runeData.Quality);
        RuneName.text = common.Logic.GetRuneFullName(runeData.Type, runeData.Quality, runeData.SlotId, runeData.PrefixType, runeData.Level);
    }
}
