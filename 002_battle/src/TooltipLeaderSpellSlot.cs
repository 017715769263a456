/*
 * Slot showing a leader spell's type icon. It displays the leader spell tooltip, with the stored
 * born star, while pressed with the left button or entered during a press, and hides the tooltip
 * on release or exit. Refresh must run first, since a spell id of 0 shows nothing.
 */
using garravex;
using commdef;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TooltipLeaderSpellSlot : MonoBehaviour,
    IPointerDownHandler, IPointerUpHandler,
    IPointerEnterHandler, IPointerExitHandler
{
    public GameObject Container;
    public Image SpellIcon;
    public Image SelectedMark;

    private Tooltip mSpellTooltip;
    private int mSpellId = 0;
    /// <summary>
    /// Passed on to the tip, which indexes the star-dependent values by bornStar-1, so it must be
    /// at least 1 when a tip is shown.
    /// </summary>
    private int mBornStar = 0;

	public Tooltip SpellTooltip
	{
		set
		{
			mSpellTooltip = value;
		}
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
        if (UITooltip.IsPointerDown())
        {
            // Only entering during an active press shows the tip; plain hovering does not.
            ShowToolTip();
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        HideToolTip();
    }

    private void ShowToolTip()
    {
        if (mSpellId != 0)
        {
            SelectedMark.gameObject.SetActive(true);
            UITooltip.ShowLeaderSpellTip(mSpellId, mBornStar, mSpellTooltip);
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

    public void Refresh(int spellId, int bornStar)
    {
        mSpellId = spellId;
        mBornStar = bornStar;

        LeaderSpell conf = DbcManager.GetLeaderSpell(mSpellId);
        // The icon comes from the spell's type config, not from the spell entry itself.
        LeaderSpellType typeConf = DbcManager.GetLeaderSpellType(conf.type);
        SpellIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Spell", typeConf.icon);
    }
}
