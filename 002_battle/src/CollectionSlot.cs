/*
 * Collection grid cell showing one card template in its awakened or unawakened form, with a mark
 * when the player lacks that form. A click reports the cell index to a callback.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 卡牌图鉴插槽
/// 2015年3月31日
/// </summary>
public class CollectionSlot : ScrollCell
{
    public CardSlot CardSlot;
    public Image NotHaveMark;
    public Transform LeftTopPoint;
    public Transform RightBottomPoint;
    public Button SlotBtn;

    private Callback<int> mClickCallback;
    private int mIndex;
    public Callback<int> ClickCallback { set { mClickCallback = value; } }

    void Start()
    {
        SlotBtn.onClick.AddListener(OnSlotClick);
    }

    private bool CheckCollected(int templateId, bool awakened)
    {
        CollectionInfo info;
        // A template missing from the collection map counts as not collected. Otherwise the
        // matching awakened or unawakened flag is returned.
        if (Data.PlayerDataMgr.User.CardTemplateId2CollectionInfo.TryGetValue(templateId, out info))
        {
            if (awakened)
                return info.Awakened;
            else
                return info.Unawakened;
        }
        else
            return false;
    }

    /// <summary>
    /// 刷新
    /// </summary>
    /// <param name="index"></param>
    /// <param name="card"></param>
    public void Refresh(int index, CollectionCard card)
    {
        mIndex = index;
        garravex.Card dbcCard = DbcManager.GetCard(card.TemplateId);
        // An awakened entry is drawn one star above the born star, and at level 0.
        CardSlot.Refresh(card.TemplateId, card.Awakened ? dbcCard.born_star + 1 : dbcCard.born_star,
            card.Awakened, 0, false);

        bool collected = CheckCollected(card.TemplateId, card.Awakened);
        NotHaveMark.gameObject.SetActive(!collected);
    }

    private void OnSlotClick()
    {
        // ClickCallback is invoked with no null check, so it has to be set before the slot is
        // clicked.
        mClickCallback(mIndex);
    }
}
