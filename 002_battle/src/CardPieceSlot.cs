using UnityEngine;
using UnityEngine.UI;
using garravex;

/// <summary>
/// Card piece icon. SCROLL_TYPE_NONE shows the pieces of the card templateId on its school
/// background; any other scroll type, such as the Ifrit piece scroll, shows that scroll's icon.
/// </summary>
public class CardPieceSlot : MonoBehaviour
{
    public Image Background;
    public Image PieceIcon;
    public Text Count;

    /// <summary>
    /// With showCount the "xN" label appears for a count above 1; a single piece shows the icon
    /// alone.
    /// </summary>
    public void Refresh(commdef.SCROLL_TYPE scrollType, int templateId = 0, bool showCount = false, int count = 0)
    {
        if (scrollType == commdef.SCROLL_TYPE.SCROLL_TYPE_NONE)
        {
            Card card = DbcManager.GetCard(templateId);
            Background.gameObject.SetActive(true);
            Background.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "card_icon_bg_" + (int)card.school);
            PieceIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Card", card.icon);
        }
        else
        {
            Summon summon = DbcManager.GetSummon(scrollType);
            Background.gameObject.SetActive(false);
            PieceIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", summon.icon);
        }

        if (showCount && count > 1)
        {
            Count.gameObject.SetActive(true);
            Count.text = "x" + count;
        }
        else
        {
            Count.gameObject.SetActive(false);
        }
    }
}
