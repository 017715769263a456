/*
 * Battle spell icon that shows a tooltip while it is pressed. Pressing the left button shows the
 * tooltip and releasing it hides it. Sliding onto another icon while still pressed shows that
 * icon's tooltip, and leaving an icon hides its tooltip. Refresh sets the spell and its icon, and
 * the one-argument Refresh shows or hides the stack count.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using common;

public class TooltipBattleSpellSlot : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
    public Image SpellIcon;
    public Digital StackCount;
    public Image SelectedMark;

    /// <summary>
    /// Tooltip object shared with this slot through SpellTooltip and switched off on hide.
    /// </summary>
    private Tooltip mSpellTooltip;
    private int mSpellId;
    private int mSpellLevel;

    public Tooltip SpellTooltip
    {
        set { mSpellTooltip = value; }
    }
    public int SpellId
    {
        get { return mSpellId; }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (eventData.button != PointerEventData.InputButton.Left)
        {
            return;
        }
        ShowToolTip();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (eventData.button != PointerEventData.InputButton.Left)
        {
            return;
        }
        HideToolTip();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (UITooltip.IsPointerDown())  //当鼠标图标已按下时，可滑动进入其他图标
        {
            ShowToolTip();
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        HideToolTip();
    }

    private void ShowToolTip()
    {
        // A spell id of 0 means Refresh has not set a spell, so nothing is shown.
        if (mSpellId != 0)
        {
            SelectedMark.gameObject.SetActive(true);
            UITooltip.ShowSpellTip(mSpellId, mSpellLevel, mSpellTooltip);
        }
    }

    private void HideToolTip()
    {
        SelectedMark.gameObject.SetActive(false);
        if (null != mSpellTooltip)
        {
            mSpellTooltip.gameObject.SetActive(false);
        }
    }

    public void Refresh(int spellId, int spellLevel)
    {
        mSpellId = spellId;
        mSpellLevel = spellLevel;
        garravex.Spell dbcSpell = DbcManager.GetSpell(spellId);
        SpellIcon.sprite = Logic.LoadSprite("Prefab/Icon/Spell", dbcSpell.icon);
        // A new spell starts with its stack count hidden.
        Refresh(0);
    }

    public void Refresh(int stackCount)
    {
        // Counts of zero or below hide the stack number rather than showing 0.
        if (stackCount > 0)
        {
            StackCount.gameObject.SetActive(true);
            StackCount.Refresh("Prefab/Icon/Battle", "battle_card_attacked_stack_digital", stackCount);
        }
        else
        {
            StackCount.gameObject.SetActive(false);
        }
    }
}
