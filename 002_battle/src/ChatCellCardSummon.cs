/*
 * Shows a chat line announcing a summoned card, with the player name, the UI text split around a
 * card button, and a button label made of the card name, a star and the star count. The star count
 * comes from the card's born_star, raised by one when the card is awakened, and clicking the
 * button opens the card detail panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using common;

public class ChatCellCardSummon : MonoBehaviour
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
        string text = DbcManager.GetUIText(garravex.UIText.chat_notice_card_summon);
        // The text is split at the first "{0}" only, and it must contain that marker: with none
        // there is a single entry and reading texts[1] throws.
        string[] texts = text.Split(new string[] { "{0}" }, 2, System.StringSplitOptions.None);
        Desc1.text = texts[0];
        Desc2.text = showTime ?
            texts[1] + UIUtility.EncodeColorNSize(146, 106, 48, 22, string.Format("({0})", Logic.GetTimeAgo(Data.PlayerDataMgr.GetUtcNow(), timeUtc))) : texts[1];
        garravex.Card dbcCard = DbcManager.GetCard(mCard.TemplateId);        
        int starCount;
        string star;
        // Example: a born_star of 5 gives "x5" with the plain star color, or "x6" with the
        // awakened color.
        if (mCard.Awakened)
        {
            starCount = dbcCard.born_star + 1;   
            star = UIUtility.EncodeColor(229, 108, 223, "★");         
        }            
        else
        {
            starCount = dbcCard.born_star;   
            star = UIUtility.EncodeColor(229, 222, 134, "★");         
        }            
        CardBtnName.text = UIUtility.EncodeColor(206, 255, 252, DbcManager.GetGlobalText(dbcCard.name_lang_id) + star + "x" + starCount);       
        LayoutElement layoutElement = CardBtn.GetComponent<LayoutElement>();
        layoutElement.preferredWidth = CardBtnName.preferredWidth + 20;
    }

    private void OnCardClick()
    {
        GameUI.Open(garravex.PanelId.base_card_detail, mCard.TemplateId, mCard.Awakened);
    }
}
