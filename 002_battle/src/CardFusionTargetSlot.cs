/*
 * Holds the chosen fusion target, where template id 0 means empty and hides both the card and the
 * button. Clicking it clears the selection and then tells the owner through the callback.
 */
using UnityEngine;
using UnityEngine.UI;
using common;
using garravex;
using static Data;

public class CardFusionTargetSlot : MonoBehaviour
{
	public CardSlot CardSlot;
	public Button SlotBtn;

	private Callback mClickCallback;

	public Callback ClickCallback {
		set{ mClickCallback = value;}
	}

	private int mCardTemplateId;

	public int CardTemplateId {
		get{ return mCardTemplateId;}
	}

	// Use this for initialization
	void Start ()
	{
		SlotBtn.onClick.AddListener (OnSlotClick);
	}

	public void Refresh (int cardTemplateId)
	{
		mCardTemplateId = cardTemplateId;

		if (mCardTemplateId == 0) {
			CardSlot.gameObject.SetActive (false);
			SlotBtn.gameObject.SetActive (false);
		} else {
			CardSlot.gameObject.SetActive (true);
			SlotBtn.gameObject.SetActive (true);

			Card cardInfo = DbcManager.GetCard (mCardTemplateId);	
			CardSlot.Refresh (cardInfo.template_id, cardInfo.born_star, false, 1, false);
		}
	}

	private void OnSlotClick ()
	{
		// Cleared before the callback, so the owner reads CardTemplateId as 0 when it redraws.
		Refresh (0);

		if (mClickCallback != null) {
			mClickCallback ();
		}
	}
}
