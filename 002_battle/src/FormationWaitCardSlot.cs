/*
 * Scroll-list cell for a card that waits to be placed in a formation. Refresh stores the card on
 * the toggle and draws it, then either marks it forbidden or shows its leader spell icon. A long
 * press on any of the toggle's buttons opens the card detail panel for the stored card.
 */
using UnityEngine;
using UnityEngine.UI;

public class FormationWaitCardSlot : ScrollCell
{
    public CardSlot CardSlot;
    public Image LeaderIcon;
    public GameObject ForbiddenMark;

    public UIToggle SlotToggle;

    /// <summary>
    /// Backing field for SlotId; nothing in this class reads it.
    /// </summary>
    int mSlotId;
    public int SlotId
    {
        get
        {
            return mSlotId;
        }
        set
        {
            mSlotId = value;
        }
    }

    private void Start()
    {
        // A long-press handler goes on each of the three toggle buttons, so the press works
        // whichever button is currently showing.
        SlotToggle.checkBtn.gameObject.AddComponent<LongPressHandler>().onLongPress.AddListener(OnLongPress);
        SlotToggle.uncheckBtn.gameObject.AddComponent<LongPressHandler>().onLongPress.AddListener(OnLongPress);
        SlotToggle.lockedBtn.gameObject.AddComponent<LongPressHandler>().onLongPress.AddListener(OnLongPress);
    }

    public void Refresh(CardInfo cardInfo, bool forbidden = false)
    {
        // The card is kept on the toggle so that OnLongPress can read it back later.
        SlotToggle.data = cardInfo;
        CardSlot.Refresh(cardInfo.TemplateId, cardInfo.Star, cardInfo.Awakened, cardInfo.Level, false);

        // A forbidden card hides the leader icon without looking up its card data.
        if (forbidden)
        {
            ForbiddenMark.SetActive(true);
            LeaderIcon.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            ForbiddenMark.SetActive(false);
            garravex.Card card = DbcManager.GetCard(cardInfo.TemplateId);
            garravex.Card.Data data = cardInfo.Awakened ? card.awakened_data : card.normal_data;
            if (data.leader_spell_id > 0)
            {
                LeaderIcon.transform.parent.gameObject.SetActive(true);
                garravex.LeaderSpell leaderSpell = DbcManager.GetLeaderSpell(data.leader_spell_id);
                garravex.LeaderSpellType leaderSpellType = DbcManager.GetLeaderSpellType(leaderSpell.type);
                LeaderIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Spell", leaderSpellType.icon);
            }
            else
            {
                LeaderIcon.transform.parent.gameObject.SetActive(false);
            }
        }
    }

    void OnLongPress()
    {
        // The detail panel gets the current player's name and level along with the card.
        CardInfo info = SlotToggle.data as CardInfo;
        GameUI.Open(garravex.PanelId.card_detail, Data.PlayerDataMgr.User.Name, Data.PlayerDataMgr.User.BaseAttr.Level, info);
    }
}
