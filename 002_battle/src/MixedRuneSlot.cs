/*
 * A scroll cell that shows one MixedRuneInfo, which may be empty. Refresh caches the info and
 * resolves it to a full RuneInfo through common.Logic. It passes that rune's slot, type, quality,
 * star and level to the nested NormalRuneSlot, and shows the engraved mark when the rune sits on a
 * bag or storage card.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using static Data;
using pb;

using Object = UnityEngine.Object;

public class MixedRuneSlot : ScrollCell
{
    public NormalRuneSlot       NormalRuneSlot;
    public Image                EngravedMark;
    public GameObject           NewMark;
    public UIToggle             SlotToggle;

    MixedRuneInfo               mRuneInfo;

    public MixedRuneInfo RuneInfo
    {
        get
        {
            return mRuneInfo;
        }
    }

    public void Refresh(MixedRuneInfo runeInfo)
    {
        mRuneInfo = runeInfo;

        // The toggle carries this slot as its data, so a handler can reach RuneInfo from the
        // toggle; this is set even when the info is null.
        SlotToggle.data = this;

        // A null info blanks the cell by hiding the rune view, the engraved mark and the toggle.
        if (null == mRuneInfo)
        {
            NormalRuneSlot.gameObject.SetActive(false);
            EngravedMark.gameObject.SetActive(false);
            SlotToggle.gameObject.SetActive(false);
        }
        else
        {
            NormalRuneSlot.gameObject.SetActive(true);
            SlotToggle.gameObject.SetActive(true);

            RuneInfo runeInfoEx = common.Logic.GetRuneByRuneInfo(mRuneInfo);
			NormalRuneSlot.Refresh(runeInfoEx.Data.SlotId, runeInfoEx.Data.Type, runeInfoEx.Data.Quality, runeInfoEx.Data.Star, runeInfoEx.Data.Level);

            // Only the bag_card and storage_card belongings light the mark, so a rune with any
            // other belonging shows none.
            EngravedMark.gameObject.SetActive(mRuneInfo.RuneBelong == MixedRuneInfo.Belong.bag_card ||
                                              MixedRuneInfo.Belong.storage_card == mRuneInfo.RuneBelong);
        }
    }

    #region 事件
    
    public void ClearNewMark()
    {
    }

    #endregion
}
