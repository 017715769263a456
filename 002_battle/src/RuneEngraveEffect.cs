/*
 * Plays the engrave feedback on a card's rune table. The caller sets EngraveSlotId and calls
 * Start, which finds the table slot with that id, plays its engraved_shine clip and records when
 * the clip ends. FrameProcess must be called every frame; once that time passes it checks whether
 * enough slots hold the same rune type to form a set, and if so it flashes those slots and the
 * matching set-bonus slots. End only clears the active flag, so it also cancels a pending check.
 */
using System.Collections.Generic;
using UnityEngine;
using common;
using static Data;
using garravex;
using commdef;

public class RuneEngraveEffect
{
    TableCardRune mTableCardRune;
    RUNE_SLOT mEngraveSlotId;
    RUNE_TYPE mRuneType;
    bool mIsActive;
    float mEndTime;

    public RuneEngraveEffect(TableCardRune tableCardRune)
    {
        mTableCardRune = tableCardRune;
    }

    public RUNE_SLOT EngraveSlotId
    {
        set { mEngraveSlotId = value; }
    }

    public void Start()
    {
        int engravedIndex = GetEngravedRuneSlotIndex(mEngraveSlotId);
        // Stops without any effect when no slot has the id or when that slot holds no rune.
        if (engravedIndex < 0 ||
            mTableCardRune.EngravedRuneSlotList[engravedIndex].RuneType == RUNE_TYPE.RUNE_NONE)
        {
            Debugger.LogError("未找到镶嵌的格子，位置：" + mEngraveSlotId);
            End();
            return;
        }

        mRuneType = mTableCardRune.EngravedRuneSlotList[engravedIndex].RuneType;
        if (mRuneType == RUNE_TYPE.RUNE_NONE)
        {
            Debugger.LogError("镶嵌的格子符文类型错误，位置：" + mEngraveSlotId);
            End();
            return;
        }

        mIsActive = true;
        // For example, a 0.8 s clip started at Time.time 12.0 sets the end time to 12.8.
        mEndTime = Time.time + Logic.GetAnimationLength(
            mTableCardRune.EngraveShineAnimator[engravedIndex], "engraved_shine");
        mTableCardRune.EngraveShineAnimator[engravedIndex].Play("engraved_shine", 0, 0f);

        SeManager.Play(PlayerDataMgr.Config.SeUIButton03);
    }

    public void End()
    {
        mIsActive = false;
    }

    public void FrameProcess()
    {
        if (!mIsActive)
        {
            return;
        }

        // 播放激活特效
        if (Time.time >= mEndTime)
        {
            List<int> runeSlotIndex = GetEngravedRuneSlotIndex(mRuneType);
            Rune rune = DbcManager.GetRune(mRuneType);
            // This is integer division, so the set counts as active once the number of slots of
            // this type reaches set_count. With set_count 2, three matching slots give 1 and
            // flash; one slot gives 0 and does not.
            if ((runeSlotIndex.Count / rune.set_count) > 0)
            {
                // 激活了符文套装
                // 镶嵌的符文闪烁
                for (int i = 0; i < runeSlotIndex.Count; ++i)
                {
                    Animator animator = mTableCardRune.EngraveShineAnimator[runeSlotIndex[i]];
                    animator.Play("activated_shine", 0, 0f);
                }

                // 属性格子闪烁
                List<ActivatedRuneSetSlot> runeList = GetActivatedRuneSetSlot(mRuneType);
                for (int i = 0; i < runeList.Count; ++i)
                {
                    Animator animator = runeList[i].GetComponent<Animator>();
                    if (null != animator)
                    {
                        animator.Play("rune_activated", 0, 0f);
                    }
                }

                SeManager.Play(PlayerDataMgr.Config.SeComRuneSuit);
            }

            End();
        }
    }

    /// <summary>
    /// Returns the array index of the first slot with the given id, or -1 if none has it. That
    /// index also selects the animator in EngraveShineAnimator, so the two arrays must line up
    /// entry for entry.
    /// </summary>
    int GetEngravedRuneSlotIndex(RUNE_SLOT slotId)
    {
        for (int i = 0; i < mTableCardRune.EngravedRuneSlotList.Length; ++i)
        {
            EngravedRuneSlot slot = mTableCardRune.EngravedRuneSlotList[i];
            if (slot.SlotId == slotId)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Returns every array index whose slot holds the given rune type. These indexes are used
    /// directly to pick animators from EngraveShineAnimator.
    /// </summary>
    List<int> GetEngravedRuneSlotIndex(RUNE_TYPE type)
    {
        List<int> slotIdList = new List<int>();
        for (int i = 0; i < mTableCardRune.EngravedRuneSlotList.Length; ++i)
        {
            EngravedRuneSlot slot = mTableCardRune.EngravedRuneSlotList[i];
            if (slot.RuneType == type)
            {
                slotIdList.Add(i);
            }
        }
        return slotIdList;
    }

    List<ActivatedRuneSetSlot> GetActivatedRuneSetSlot(RUNE_TYPE type)
    {
        List<ActivatedRuneSetSlot> list = new List<ActivatedRuneSetSlot>();
        for (int i = 0; i < mTableCardRune.ActivatedRuneSetList.Length; ++i)
        {
            ActivatedRuneSetSlot slot = mTableCardRune.ActivatedRuneSetList[i];
            if (slot.RuneType == type)
            {
                list.Add(slot);
            }
        }
        return list;
    }
}
