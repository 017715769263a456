/*
 * Displays a card being dragged in formation, drawn through CardSlot without the extra flag used
 * elsewhere.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using garravex;
public class FormationDragSlot : MonoBehaviour
{
    public CardSlot CardSlot;

    public void Refresh(CardInfo cardInfo)
    {
        CardSlot.Refresh(cardInfo.TemplateId, cardInfo.Star, cardInfo.Awakened, cardInfo.Level, false);
    }

}
