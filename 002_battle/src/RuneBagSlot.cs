/*
 * Scroll cell for one rune in the rune bag. Refresh stores the rune id on itself and in the
 * toggle's data, and shows the rune icon. A null rune hides both the icon and the toggle and
 * leaves the id at 0. Update checks every frame whether the player's new-rune map holds the id,
 * and shows or hides the new mark to match.
 */
using static Data;
using UnityEngine;
using UnityEngine.UI;
using pb;

public class RuneBagSlot : ScrollCell
{
    public NormalRuneSlot NormalRuneSlot;
    public GameObject NewMark;
    public UIToggle SlotToggle;
    int mRuneId;
    int mSlotId;

    public int RuneId { get { return mRuneId; } }
    public int SlotId { get { return mSlotId; } set { mSlotId = value; } }

    void Update()
    {
        NewMark.gameObject.SetActive(PlayerDataMgr.User.RuneId2New.ContainsKey(mRuneId));
    }

    public void Refresh(RuneInfo rune)
    {
        if (rune == null)
        {
            mRuneId = 0;
            SlotToggle.data = mRuneId;
            NormalRuneSlot.gameObject.SetActive(false);
            SlotToggle.gameObject.SetActive(false);
        }
        else
        {
            mRuneId = rune.Id;
            SlotToggle.data = mRuneId;
            NormalRuneSlot.gameObject.SetActive(true);
            SlotToggle.gameObject.SetActive(true);
            NormalRuneSlot.Refresh(rune.Data.SlotId,
                rune.Data.Type,
                rune.Data.Quality,
                rune.Data.Star,
                rune.Data.Level);
        }
    }
}
