using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using garravex;

/// <summary>
/// Detail of a card template, not of an owned card: avatar, school, name, stars, the base
/// attributes of the normal or awakened data and its spells at no level.
/// </summary>
public class BaseCardDetail : MonoBehaviour
{
    public Image AvatarBackground;
    public Image CardAvatar;
    [Space]
    public Image CardSchoolIcon;
    public Text CardName;
    public CardStar Star;
    [Space]
    public Text Hp;
    public Text Attack;
    public Text Defense;
    public Text Speed;
    [Space]
    public SpellSlot[] SpellSlots;

    /// <summary>
    /// A star of 0 shows the card's own star: its born star, one more when awakened. showAvatar
    /// false hides the avatar for panels that draw their own.
    /// </summary>
    public void RefreshNormalCard(int templateId, bool awakened, int star, bool showAvatar)
    {
        Card card = DbcManager.GetCard(templateId);
        if (0 == star)
        {
            star = awakened ? card.born_star + 1 : card.born_star;
        }

        AvatarBackground.gameObject.SetActive(showAvatar);
        CardAvatar.gameObject.SetActive(showAvatar);
        if (showAvatar)
        {
            AvatarBackground.sprite = common.Logic.LoadSprite("Prefab/Image", "card_school_bg_" + (int)card.school);
            CardAvatar.sprite = common.Logic.LoadSprite("Prefab/Card", card.image);
        }

        if (card.school == commdef.SCHOOL.SCH_ALONE)
        {
            CardSchoolIcon.gameObject.SetActive(false);
        }
        else
        {
            CardSchoolIcon.gameObject.SetActive(true);
            CardSchoolIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "card_school_icon_" + (int)card.school);
        }
        CardName.text = DbcManager.GetGlobalText(card.name_lang_id);
        Star.Refresh(star, awakened);

        Card.Data data = awakened ? card.awakened_data : card.normal_data;
        Hp.text = data.hp.ToString();
        Attack.text = data.attack.ToString();
        Defense.text = data.defense.ToString();
        Speed.text = data.speed.ToString();

        // Spells fill the slots in order; slots past the card's spells are emptied.
        List<SpellInfo> spellList = common.Logic.GetCardSpell(templateId, awakened, 0, 0, 0);
        for (int i = 0; i < SpellSlots.Length; i++)
        {
            SpellSlots[i].Refresh(i < spellList.Count ? spellList[i].Id : 0, 0);
        }
    }

    /// <summary>
    /// The rainbow card of the config at the given star.
    /// </summary>
    public void RefreshRainbowCard(int star)
    {
        RefreshNormalCard(DbcManager.GetConfig().rainbow_card_template_id, true, star, true);
    }

    /// <summary>
    /// The demon card of the config at its own star.
    /// </summary>
    public void RefreshDemonCard()
    {
        RefreshNormalCard(DbcManager.GetConfig().demon_card_template_id, true, 0, true);
    }
}
