/*
 * Result panel shown after an awakening. OnStart reads the card id passed on open, looks the card
 * up in the user's bag, and fills in the background, avatar, stars with the awakened flag, school
 * icon and name from the card's table row. Pressing the panel button closes it.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using pb;

public class PanelCardAwaken : PanelNormal
{
	public Image AvatarBackground;
	public Image CardAvatar;
	public CardStar CardStar;
	public GameObject CardAwakenStarEffect;
	public Image CardSchoolIcon;
	public Text CardName;
	public Button PanelBtn;
	
	protected override void OnStart ()
	{
		PanelBtn.onClick.AddListener (OnCloseClick);

		InvokeArgs<int> (OnOpen);
	}

	private void OnOpen(int cardId){
		// The id must be a key of the bag dictionary. PanelCard opens this panel with the id from
		// the awaken reply, after it has rebuilt its lists.
		CardInfo cardInfo = Data.PlayerDataMgr.User.CardId2BagCardInfo[cardId];
		garravex.Card card = DbcManager.GetCard (cardInfo.TemplateId);
		AvatarBackground.sprite = common.Logic.LoadSprite ("Prefab/Image", "card_school_bg_" + (int)card.school);
		AvatarBackground.SetNativeSize ();
		CardAvatar.sprite = common.Logic.LoadSprite ("Prefab/Card", card.image);
		CardAvatar.SetNativeSize ();
		CardStar.Refresh (cardInfo.Star, cardInfo.Awakened);
		CardSchoolIcon.sprite = common.Logic.LoadSprite ("Prefab/Icon/Common", "card_school_icon_" + (int)card.school);
		string cardName = DbcManager.GetGlobalText (card.name_lang_id);
		CardName.text = cardName;
	}
	
	private void OnCloseClick ()
	{
		GameUI.Close (this.DbcPanel.id);
	}
}
