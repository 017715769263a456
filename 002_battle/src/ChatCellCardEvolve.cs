/*
 * Shows a chat line announcing a card evolve: the player name, the UI text split around a card
 * button, and a button label of the card name plus a star colored by awakened state and a fixed
 * "x6". Clicking the button opens the card detail panel for the stored card, passing 6 as an extra
 * argument to match the label.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using common;

public class ChatCellCardEvolve : MonoBehaviour
{
    public Text PlayerName;
    public Text Desc1;
    public Text Desc2;
    public Button CardBtn;
    public Text CardBtnName;

    private ChatCard mCard;

    void Start()
    {
        CardBtn.onClick.AddListener(OnCardClick);
    }

    public void Refresh(string playerName, int cardTemplateId, bool cardAwakened, bool showTime = false, long timeUtc = 0)
    {
        // The ChatCard is created once and then updated in place, so the click listener added in
        // Start always reads the values from the latest refresh.
        if (mCard == null)
        {
            mCard = new ChatCard() { TemplateId = cardTemplateId, Awakened = cardAwakened };
        }
        else
        {
            mCard.TemplateId = cardTemplateId;
            mCard.Awakened = cardAwakened;
        }

        PlayerName.text = playerName;
        string text = DbcManager.GetUIText(garravex.UIText.chat_notice_card_evolve);
        // The UI text is split around the first "{0}", where the card button sits between the two
        // texts. Empty pieces are kept, so a template starting or ending with "{0}" still yields
        // two entries.
        string[] texts = text.Split(new string[] { "{0}" }, 2, System.StringSplitOptions.None);
        Desc1.text = texts[0];
        Desc2.text = showTime ?
            texts[1] + UIUtility.EncodeColorNSize(146, 106, 48, 22, string.Format("({0})", Logic.GetTimeAgo(Data.PlayerDataMgr.GetUtcNow(), timeUtc))) : texts[1];
        garravex.Card dbcCard = DbcManager.GetCard(mCard.TemplateId);
        string star = mCard.Awakened ? UIUtility.EncodeColor(229, 108, 223, "★") : UIUtility.EncodeColor(229, 222, 134, "★");
        CardBtnName.text = UIUtility.EncodeColor(206, 255, 252, DbcManager.GetGlobalText(dbcCard.name_lang_id) + star + "x6");
        LayoutElement layoutElement = CardBtn.GetComponent<LayoutElement>();
        // The button is widened to the label's text width plus 20 so the name fits.
        layoutElement.preferredWidth = CardBtnName.preferredWidth + 20;
    }

    private void OnCardClick()
    {
        GameUI.Open(garravex.PanelId.base_card_detail, mCard.TemplateId, mCard.Awakened, 6);
    }
}
