/*
 * Shows a required fusion material by template as a tile. The tile is dimmed by a lack mask when
 * the player owns no card of that template in bag or storage, and can carry a selected shine.
 * Clicking opens the base card detail panel for the template, together with the target star.
 */
using static Data;
using UnityEngine;
using UnityEngine.UI;

public class CardFusionMaterialInfoSlot : MonoBehaviour
{
    public CardSlot CardSlot;
    public GameObject LackMask;
    public GameObject SelectedShine;
    public Button SlotBtn;

    private int mCardTemplateId;
    private int mTargetCardStar;

    void Start()
    {
        SlotBtn.onClick.AddListener(OnSlotClick);
    }

    public void Refresh(int cardTemplateId, int targetCardStar, bool showSelectedShine)
    {
        mCardTemplateId = cardTemplateId;
        mTargetCardStar = targetCardStar;

        CardSlot.Refresh(mCardTemplateId, mTargetCardStar, true);

        LackMask.SetActive(!IsCardExist(mCardTemplateId));
        SelectedShine.SetActive(showSelectedShine);
    }

    /// <summary>
    /// Scans the bag, then the storage, and returns true on the first template match. It returns
    /// false only after both are exhausted. Star, level and lock state are ignored here.
    /// </summary>
    bool IsCardExist(int cardTemplateId)
    {
        foreach (var item in PlayerDataMgr.User.CardId2BagCardInfo)
        {
            if (cardTemplateId == item.Value.TemplateId)
            {
                return true;
            }
        }
        foreach (var item in PlayerDataMgr.User.CardId2StorageCardInfo)
        {
            if (cardTemplateId == item.Value.TemplateId)
            {
                return true;
            }
        }
        return false;
    }

    void OnSlotClick()
    {
        // Passes the template, true and the target star to the detail panel, in that order.
        GameUI.Open(garravex.PanelId.base_card_detail, new object[] { mCardTemplateId, true, mTargetCardStar });
    }
}
