/*
 * Renders one fusion-target tile in a scrolling list. Template 0 shows only an empty button that
 * opens a not-found alert; any other template shows the card at its born star behind a toggle. A
 * long press on either face of the toggle opens the base card detail panel.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class CardFusionSlot : ScrollCell
{
    public CardSlot CardSlot;
    //Touch zone
    public UIToggle SlotToggle;
    public Button EmptyBtn;

    private int mCardTemplateId;
    public int CardTemplateId
    {
        get { return mCardTemplateId; }
    }

    void Start()
    {
        // 卡片的长按功能
        SlotToggle.checkBtn.gameObject.AddComponent<LongPressHandler>().onLongPress.AddListener(OnLongPress);
        // Both the check and uncheck buttons get a handler, so the long press works whether the
        // toggle is on or off.
        SlotToggle.uncheckBtn.gameObject.AddComponent<LongPressHandler>().onLongPress.AddListener(OnLongPress);

        EmptyBtn.onClick.AddListener(OnEmptyClick);
    }

    public void Refresh(int cardTemplateId)
    {
        mCardTemplateId = cardTemplateId;
        // The toggle data is the template id, even when that id is 0.
        SlotToggle.data = mCardTemplateId;

        if (0 == mCardTemplateId)
        {
            CardSlot.gameObject.SetActive(false);
            SlotToggle.gameObject.SetActive(false);
            EmptyBtn.gameObject.SetActive(true);
        }
        else
        {
            CardSlot.gameObject.SetActive(true);
            SlotToggle.gameObject.SetActive(true);
            EmptyBtn.gameObject.SetActive(false);
            var cardData = DbcManager.GetCard(mCardTemplateId);
            // The card is drawn from template data alone: born star, not awakened, level 0.
            CardSlot.Refresh(cardData.template_id, cardData.born_star, false, 0, false);
        }
    }

    void OnLongPress()
    {
        if (0 != mCardTemplateId)
        {
            GameUI.Open(garravex.PanelId.base_card_detail, new object[] { mCardTemplateId });
        }
    }

    void OnEmptyClick()
    {
        GameUI.Open(garravex.PanelId.alert, new object[] { DbcManager.GetUIText(garravex.UIText.alert_card_fusion_not_been_found_yet) });
    }
}
