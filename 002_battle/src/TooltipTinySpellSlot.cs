/*
 * Shows a small spell icon whose tooltip stays visible while the left button is held on it.
 * Pressing shows the selected mark and the spell tooltip at once; releasing or leaving hides both.
 * Entering the icon while a press is active shows them again. Refresh sets the spell id and icon
 * and must run first, because spell id 0 shows nothing.
 */
using garravex;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TooltipTinySpellSlot : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
    public Image SpellIcon;
    public Image SelectedMark;

    public Tooltip SpellTooltip
    {
        set { mSpellTooltip = value; }
    }

    private Tooltip mSpellTooltip;

    private int mSpellId;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (PointerEventData.InputButton.Left != eventData.button)
        {
            return;
        }

        ShowToolTip();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (PointerEventData.InputButton.Left != eventData.button)
        {
            return;
        }

        HideToolTip();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (UITooltip.IsPointerDown())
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
        if (0 != mSpellId)
        {
            SelectedMark.gameObject.SetActive(true);
            // The tooltip is always asked for spell level 0.
            UITooltip.ShowSpellTip(mSpellId, 0, mSpellTooltip);
        }
    }

    private void HideToolTip()
    {
        // The mark is hidden even when no tooltip was shown.
        SelectedMark.gameObject.SetActive(false);
        if (null != mSpellTooltip)
        {
            mSpellTooltip.gameObject.SetActive(false);
        }
    }

    public void Refresh(int spellId)
    {
        mSpellId = spellId;
        var spellCfg = DbcManager.GetSpell(mSpellId);
        SpellIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Spell", spellCfg.icon);
    }
}
