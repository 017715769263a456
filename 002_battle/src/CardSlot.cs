using UnityEngine;
using UnityEngine.UI;
using garravex;

/// <summary>
/// Card thumbnail: school background, icon, stars and level. A star of 0 hides the stars and a
/// level of 0 hides the level, so Refresh(templateId) shows the bare card.
/// </summary>
public class CardSlot : MonoBehaviour
{
    public Image Background;
    public Image CardIcon;
    public CardStar Star;
    public Digital LevelDigital;
    public GameObject MaxLevelMark;

    /// <summary>
    /// With isMaxLevel the MAX mark replaces the level digits, whatever the level.
    /// </summary>
    public void Refresh(int templateId, int star = 0, bool awakened = false, int level = 0, bool isMaxLevel = false)
    {
        Card card = DbcManager.GetCard(templateId);
        // Background sprite is picked by the card's school number, e.g. school 2 loads
        // card_icon_bg_2.
        Background.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "card_icon_bg_" + (int)card.school);
        CardIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Card", card.icon);
        Star.Refresh(star, awakened);

        MaxLevelMark.SetActive(isMaxLevel);
        if (!isMaxLevel && level > 0)
        {
            LevelDigital.gameObject.SetActive(true);
            LevelDigital.Refresh("Prefab/Icon/Common", "card_level_digital", level);
        }
        else
        {
            LevelDigital.gameObject.SetActive(false);
        }
    }
}
