/*
 * Fills a spell slot from the spell table: the icon, a level badge shown only above level 0, and
 * for SPELL_MANA spells the mana potion sprites and cost. Other spell types hide the mana block.
 * The toggle's data is set before the empty check, so even an empty slot carries its ID and level.
 */
using UnityEngine;
using UnityEngine.UI;
using garravex;
using commdef;

/// <summary>
/// 技能插槽
/// </summary>
public class SpellSlot : MonoBehaviour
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

	public UIToggle SlotToggle;

	public void Refresh(int spellId, int level = 0)
	{
		SlotToggle.data = new SpellIdInfo() { IsLeaderSpell = false, SpellId = spellId, SpellLevel = level }; 
		// ID 0 marks an empty slot: the container is hidden and no table lookup happens.
		if (0 == spellId)
		{
			Container.SetActive(false);
			return;
		}
		else
		{
			Container.SetActive(true);
		}

		Spell spell = DbcManager.GetSpell(spellId);

		// 图标
		SpellIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Spell", spell.icon);

		// 等级
		if (level > 0)
		{
			Level.gameObject.SetActive(true);
			Level.text = "Lv." + level;
		}
		else
		{
			Level.gameObject.SetActive(false);
		}		

		SPELL_TYPE type = spell.spell_type;
		switch (type)
		{
			case SPELL_TYPE.SPELL_MANA:
				{
					// MANA_NONE as secondary mana shows a single potion; otherwise the icon is
					// split into main and secondary halves.
					if (commdef.MANA.MANA_NONE == spell.secondary_mana)
					{
						ManaPotion.gameObject.SetActive(true);
						LeftManaPotionMask.SetActive(false);
						RightManaPotionMask.SetActive(false);

						// Sprite names append the mana enum's integer, so a main mana with value 2
						// loads card_mana_potion_2.
						ManaPotion.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "card_mana_potion_" + (int)spell.main_mana);
					}
					else
					{
						ManaPotion.gameObject.SetActive(false);
						LeftManaPotionMask.SetActive(true);
						RightManaPotionMask.SetActive(true);

						LeftManaPotion.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "card_mana_potion_" + (int)spell.main_mana);
						RightManaPotion.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "card_mana_potion_" + (int)spell.secondary_mana);
					}

					// Cost comes from the spell ID together with the given level, not from the
					// table row alone.
					ManaCost.text = common.Logic.GetSpellManaCost(spellId, level).ToString();
					ManaPotionContainer.SetActive(true);
				}
				break;
			default:
				{
					// 被动技能不显示任何数据
					ManaPotionContainer.SetActive(false);
				}
				break;
		}
	}
}
