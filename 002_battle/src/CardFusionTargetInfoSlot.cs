/*
 * Shows one card template in a slot and greys it with a lack mask when the player owns no card of
 * that template in bag or storage. Clicking it opens the card detail panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using common;
using garravex;
using static Data;

public class CardFusionTargetInfoSlot : MonoBehaviour
{
	public CardSlot CardSlot;
	public GameObject LackMask;
	public Button SlotBtn;

	private int mCardTemplateId;

	// Use this for initialization
	void Start ()
	{
		SlotBtn.onClick.AddListener (OnSlotClick);
	}

	public void Refresh (int cardTemplateId)
	{
		mCardTemplateId = cardTemplateId;
		Card cardInfo = DbcManager.GetCard (mCardTemplateId);	
		// The star shown is the template's born_star, not the star of any owned copy.
		CardSlot.Refresh (mCardTemplateId, cardInfo.born_star, false, 0, false);

		LackMask.SetActive (!IsCardExist (mCardTemplateId));
	}

	/// <summary>
	/// Scans the bag and then storage, returning on the first card with this template, so the cost
	/// grows with the number of cards held.
	/// </summary>
	private bool IsCardExist (int cardTemplateId)
	{
		foreach (KeyValuePair<int, CardInfo> p in PlayerDataMgr.User.CardId2BagCardInfo) {
			if (cardTemplateId == p.Value.TemplateId) {
				return true;
			}
		}

		foreach (KeyValuePair<int, CardInfo> p in PlayerDataMgr.User.CardId2StorageCardInfo) {
			if (cardTemplateId == p.Value.TemplateId) {
				return true;
			}
		}

		return false;
	}

	private void OnSlotClick ()
	{
		GameUI.Open (PanelId.base_card_detail, mCardTemplateId);
	}
}
