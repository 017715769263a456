/*
 * Holds one material slot of a fusion recipe and picks a usable bag card for it automatically.
 * Refresh with template 0 hides the whole slot. Otherwise it searches the bag with
 * GetMaterialCard, stores the found card id (0 when none) and shows the lack mask when that id is
 * 0. Clicking opens the material selection panel, whose callback writes the chosen id back into
 * SelectedMaterialCardId.
 */
using static Data;
using UnityEngine;
using UnityEngine.UI;

public class CardFusionMaterialSlot : MonoBehaviour
{
    public CardSlot CardSlot;
    public GameObject LackMask;
    public Button SlotBtn;

    private int mMaterialCardTemplateId;
    private int mTargetCardStar;
    private int mSelectedMaterialCardId;

    /// <summary>
    /// 0 means no card is selected for this slot.
    /// </summary>
    public int SelectedMaterialCardId
    {
        get { return mSelectedMaterialCardId; }
    }

    void Start()
    {
        SlotBtn.onClick.AddListener(OnSlotClick);
    }

    /// <summary>
    /// targetCardStar defaults to 0, and OnSlotClick does nothing while it stays 0.
    /// </summary>
    public void Refresh(int materialCardTemplateId, int targetCardStar = 0)
    {
        mMaterialCardTemplateId = materialCardTemplateId;
        mTargetCardStar = targetCardStar;

        if (0 == mMaterialCardTemplateId)
        {
            mSelectedMaterialCardId = 0;
            CardSlot.gameObject.SetActive(false);
            LackMask.SetActive(false);
            SlotBtn.gameObject.SetActive(false);
        }
        else
        {
            var cardInfo = GetMaterialCard(mMaterialCardTemplateId, mTargetCardStar);
            mSelectedMaterialCardId = null == cardInfo ? 0 : cardInfo.Id;

            CardSlot.gameObject.SetActive(true);
            SlotBtn.gameObject.SetActive(true);
            LackMask.SetActive(0 == mSelectedMaterialCardId);


            var cardData = DbcManager.GetCard(mMaterialCardTemplateId);
            var cardMaxLevel = DbcManager.GetCardMaxLevel(mTargetCardStar);
            // The tile always previews the template at the target star, awakened and at that
            // star's max level, whichever card was picked.
            CardSlot.Refresh(cardData.template_id, mTargetCardStar, true, cardMaxLevel.max_level, true);
        }
    }

    /// <summary>
    /// Returns the first bag card, in the dictionary's enumeration order, that has the template and
    /// the target star, is awakened and unlocked, is not the main card, is in no arena or guild
    /// defense, and is at least at the max level for the target star. Returns null otherwise;
    /// storage cards are not searched.
    /// </summary>
    CardInfo GetMaterialCard(int cardTemplateId, int targetCardStar)
    {
        // 卡牌榜背包的卡牌
        foreach (var keyValuePair in PlayerDataMgr.User.CardId2BagCardInfo)
        {
            var card = keyValuePair.Value;
            if (card.TemplateId != cardTemplateId ||
                card.Star != targetCardStar || !card.Awakened ||
                card.Locked ||
                PlayerDataMgr.User.BaseAttr.MainCardId == card.Id ||
                common.Logic.IsCardInArenaDefense(card.Id) || common.Logic.IsCardInGuildDefense(card.Id))
            {
                continue;
            }
            var cardMaxLevel = DbcManager.GetCardMaxLevel(targetCardStar);
            if (card.Level < cardMaxLevel.max_level)
            {
                continue;
            }
            return card;
        }
        return null;
    }

    /// <summary>
    /// Only stores the id; the lack mask and tile keep their state until the next Refresh.
    /// </summary>
    void OnSelectedMaterialChanged(int cardId)
    {
        mSelectedMaterialCardId = cardId;
    }

    void OnSlotClick()
    {
        if (0 != mMaterialCardTemplateId && 0 != mTargetCardStar)
        {
            GameUI.Open(garravex.PanelId.card_fusion_material_select, new object[] { mMaterialCardTemplateId, mTargetCardStar, mSelectedMaterialCardId, new Callback<int>(OnSelectedMaterialChanged) });
        }
    }
}
