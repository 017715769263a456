/*
 * Icon slot for one leader spell. Refresh tags the toggle with the spell id marked as a leader
 * spell, so a toggle listener can tell it apart from ordinary spells, and loads the icon of the
 * spell's type.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderSpellSlot : MonoBehaviour
{
    public GameObject Container;
    public Image SpellIcon;
    public UIToggle SlotToggle;

    public void Refresh(int spellId)
    {
        SlotToggle.data = new SpellIdInfo()
        {
            IsLeaderSpell = true,
            SpellId = spellId,
        };

        garravex.LeaderSpell leaderSpell = DbcManager.GetLeaderSpell(spellId);
        garravex.LeaderSpellType leaderSpellType = DbcManager.GetLeaderSpellType(leaderSpell.type);
        SpellIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Spell", leaderSpellType.icon);
    }
}
