/*
 * Spell slot that draws a spell's icon, its level and, for mana spells, potion icons and mana
 * cost, and shows the spell tooltip while pressed or entered during a press. Refresh stores the
 * spell and redraws the slot. The pointer handlers read the stored id and level. An id of 0 both
 * hides the slot's content and suppresses the tip.
 */
using garravex;
using common;
using pb;
using commdef;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TooltipSpellSlot :
    MonoBehaviour,
    IPointerDownHandler, IPointerUpHandler,
    IPointerEnterHandler, IPointerExitHandler
{
	public GameObject Container;
	public Image SpellIcon;
	public GameObject ManaPotionContainer;
	public Image ManaPotion;
    public GameObject LeftManaPotionMask;
	public Image LeftManaPotion;
    public GameObject RightManaPotionMask;
	public Image RightManaPotion;
	public Text ManaCost;
	public Text Level;
    public Image SelectedMark;

    private Tooltip mSpellTooltip;
    private int mSpellId = 0;
    private int mSpellLevel = 0;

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
            ShowToolTip();
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        HideToolTip();
    }

    private void ShowToolTip()
    {
        if(mSpellId != 0)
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

    public void Refresh(int spellId, int level)
    {
        // Stored before the empty check so that a cleared slot also stops showing tips.
        mSpellId = spellId;
        mSpellLevel = level;

        if (mSpellId == 0)
        {
            Container.SetActive(false);
            return;
        }

        Container.SetActive(true);

        Spell conf = DbcManager.GetSpell(mSpellId);
        SpellIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Spell", conf.icon);

        // A level of 0 or below hides the label; level 3 shows "Lv.3".
        if(level > 0)
        {
	        Level.gameObject.SetActive(true);
	        Level.text = "Lv." + level;
        }
        else
        {
	        Level.gameObject.SetActive(false);
        }

        SPELL_TYPE spell_type = conf.spell_type;
        switch (spell_type)
        {
            case SPELL_TYPE.SPELL_MANA:
                // Without a secondary mana the slot shows one whole potion; with two mana kinds
                // each half is drawn under its own mask.
                if(0 == conf.secondary_mana)
                {
                    ManaPotion.gameObject.SetActive(true);
                    LeftManaPotionMask.SetActive(false);
                    RightManaPotionMask.SetActive(false);
                    // The sprite name is built from the mana enum's integer value.
                    ManaPotion.sprite = Logic.LoadSprite("Prefab/Icon/Common", "card_mana_potion_" + (int)(conf.main_mana));
                }
                else
                {
                    ManaPotion.gameObject.SetActive(false);
                    LeftManaPotionMask.SetActive(true);
                    RightManaPotionMask.SetActive(true);
                    LeftManaPotion.sprite = Logic.LoadSprite("Prefab/Icon/Common", "card_mana_potion_" + (int)(conf.main_mana));
                    RightManaPotion.sprite = Logic.LoadSprite("Prefab/Icon/Common", "card_mana_potion_" + (int)(conf.secondary_mana));
                }

                // The cost depends on both the spell and its level.
                ManaCost.text = common.Logic.GetSpellManaCost(mSpellId, mSpellLevel).ToString();
                ManaPotionContainer.SetActive(true);
                break;
            // Spells of any other type show no potion or cost.
            default:
                ManaPotionContainer.SetActive(false);
                break;
        }
    }
}
