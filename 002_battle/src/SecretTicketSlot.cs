/*
 * Looks up the card template by ID, loads its school background and icon sprites, and passes the
 * star count to the star widget.
 */
using UnityEngine;
using UnityEngine.UI;
using garravex;

/// <summary>
/// 密函插槽
/// </summary>
public class SecretTicketSlot : MonoBehaviour
{
	public Image Background;
	public Image CardIcon;
	public CardStar Star;
	
	public void Refresh(int templateId, int star)
	{
		Card card = DbcManager.GetCard(templateId);	
		Background.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "card_icon_bg_" + (int)card.school);
		CardIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Card", card.icon);
		Star.Refresh(star, false);
	}
}
