/*
 * Shows a chat line announcing that a secret was opened for a card, laid out the same way as the
 * ticket-gain line: the UI text is split around a button showing the card's school icon and name.
 * Clicking opens the card detail panel for the stored template id.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using common;

public class ChatCellSecretOpen : MonoBehaviour
{
    public Text PlayerName;
    public Text Desc1;
    public Text Desc2;
    public Image CardSchoolIcon;
    public Button CardPieceBtn;
    public Text CardPieceBtnName;

    private int mCardTemplateId;

    void Start()
    {
        CardPieceBtn.onClick.AddListener(OnCardPieceClick);
    }

    public void Refresh(string playerName, int cardTemplateId, bool showTime = false, long timeUtc = 0)
    {
        // The id is stored because the click handler, registered once in Start, reads it later.
        mCardTemplateId = cardTemplateId;

        PlayerName.text = playerName;
        string text = DbcManager.GetUIText(garravex.UIText.chat_notice_secret_open);
        string[] texts = text.Split(new string[] { "{0}" }, 2, System.StringSplitOptions.None);
        Desc1.text = texts[0];
        Desc2.text = showTime ?
            texts[1] + UIUtility.EncodeColorNSize(146, 106, 48, 22, string.Format("({0})", Logic.GetTimeAgo(Data.PlayerDataMgr.GetUtcNow(), timeUtc))) : texts[1];
        garravex.Card dbcCard = DbcManager.GetCard(mCardTemplateId);
        CardSchoolIcon.sprite = Logic.LoadSprite("Prefab/Icon/Common", "card_school_icon_" + ((int)dbcCard.school));
        CardPieceBtnName.text = UIUtility.EncodeColor(206, 255, 252, DbcManager.GetGlobalText(dbcCard.name_lang_id));
        LayoutElement layoutElement = CardPieceBtn.GetComponent<LayoutElement>();
        // The button is sized to the label width plus 60.
        layoutElement.preferredWidth = CardPieceBtnName.preferredWidth + 60;
    }

    private void OnCardPieceClick()
    {
        GameUI.Open(garravex.PanelId.base_card_detail, mCardTemplateId);
    }
}
