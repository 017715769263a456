/*
 * Keeps a boss's vertical list of stacked-spell slots in step with its spell list, reusing,
 * creating or destroying slot objects, then resizes the background to fit. Slots are found by
 * spell id, so Refresh can update one slot's stack count after SpellSlotUpdate has built them.
 * Owner should be set before SpellSlotUpdate, since only newly created slots pass it on to their
 * gray/blur images.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BattleSpell : MonoBehaviour
{
    //堆叠技能摆放的父节点
    public RectTransform BossSpellSlotParent;

    //堆叠技能状态框的背景
    public RectTransform Background;

    //技能状态框
    public Tooltip SpellTooltip;

    //拥有堆叠技能的Boss
    battle.Unit mOwner;

    //堆叠技能槽
    List<TooltipBattleSpellSlot> mSpellSlotList = new List<TooltipBattleSpellSlot>();

    //拥有堆叠技能的Boss
    public battle.Unit Owner
    {
        set
        {
            mOwner = value;
        }
    }

    //级联设置Boss图标置灰
    void SetImageGrayBlurOwner(GameObject go, battle.Unit owner)
    {
        // Passing true includes inactive children, so hidden images also get the owner.
        BattleImageGrayBlur[] imageList = go.GetComponentsInChildren<BattleImageGrayBlur>(true);
        for (int i = 0; i < imageList.Length; i++)
        {
            imageList[i].Owner = owner;
        }
    }

    /// <summary>
    /// 通过id查找堆叠技能槽
    /// </summary>
    /// <param name="spellId"></param>
    /// <returns></returns>
    TooltipBattleSpellSlot GetSpellSlot(int spellId)
    {
        for (int i = 0; i < mSpellSlotList.Count; i++ )
        {
            TooltipBattleSpellSlot slot = mSpellSlotList[i];
            // If ids repeat, the first matching slot wins.
            if (spellId == slot.SpellId)
            {
                return slot;
            }
        }
        return null;
    }

    //堆叠技能改变，比如波次转换
    public void SpellSlotUpdate(List<UnitSpell> spellList)
    {
        int count = mSpellSlotList.Count;
        // Reuse path: the first spellList.Count slots are refreshed in order and the remaining
        // ones are destroyed.
        if (spellList.Count <= count)
        {
            //现有槽够用
            for (int i = 0; i < mSpellSlotList.Count; i++)
            {
                if (i < spellList.Count)
                {
                    //复用
                    mSpellSlotList[i].Refresh(spellList[i].Id, spellList[i].Level);
                }
                else
                {
                    //删除多余的
                    UnityEngine.Object.Destroy(mSpellSlotList[i].gameObject);
                    mSpellSlotList.RemoveAt(i);
                    // This steps back so the next slot, shifted into index i, is not skipped. For
                    // example, with 3 slots and 1 spell, index 1 is removed twice and the loop
                    // ends with 1 slot.
                    i--;
                }
            }
        }
        else
        {
            //创建新槽
            UnityEngine.Object prefab = ResourceManager.Load("Prefab/Battle/Main", "TooltipBattleSpellSlot");
            Vector3 scale = Vector3.one;
            for (int i = 0; i < spellList.Count; ++i)
            {
                if (i < count)
                {
                    mSpellSlotList[i].Refresh(spellList[i].Id, spellList[i].Level);
                }
                else
                {
                    GameObject spellSlotGo = UnityEngine.Object.Instantiate(prefab) as GameObject;
                    // SetParent keeps world scale by default, so localScale is reset to one
                    // afterwards.
                    spellSlotGo.transform.SetParent(BossSpellSlotParent);
                    spellSlotGo.transform.localScale = scale;
                    TooltipBattleSpellSlot battleSpellSlot = spellSlotGo.GetComponent<TooltipBattleSpellSlot>();
                    battleSpellSlot.Refresh(spellList[i].Id, spellList[i].Level);
                    // Every new slot shares the same tooltip instance.
                    battleSpellSlot.SpellTooltip = SpellTooltip;
                    mSpellSlotList.Add(battleSpellSlot);
                    SetImageGrayBlurOwner(spellSlotGo, mOwner);
                }
            }
        }
        // With no slots, the background keeps its previous size.
        if (mSpellSlotList.Count > 0)
        {

            float slotHeight = mSpellSlotList[0].GetComponent<LayoutElement>().preferredHeight;
            float spellSlotParentPadding = BossSpellSlotParent.GetComponent<VerticalLayoutGroup>().spacing;
            Vector2 backgroundSize = Background.sizeDelta;
            // The height is n slots plus n-1 gaps plus 30; for example, height 40, spacing 10 and
            // 3 slots give 50*3-10+30 = 170.
            backgroundSize.y = (slotHeight + spellSlotParentPadding) * mSpellSlotList.Count - spellSlotParentPadding + 30;
            Background.sizeDelta = backgroundSize;
        }
    }

    /// <summary>
    /// 刷新单个堆叠技能
    /// </summary>
    /// <param name="spellId"></param>
    /// <param name="stackCount"></param>
    public void Refresh(int spellId, int stackCount)
    {
        TooltipBattleSpellSlot slot = GetSpellSlot(spellId);
        // An unknown id is logged and ignored.
        if (null == slot)
        {
            Debugger.LogError("堆叠技能不存在：" + spellId);
            return;
        }
        slot.Refresh(stackCount);
    }
}
