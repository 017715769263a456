/*
 * One cell of the card bag grid, shown in one of three states: a card, an empty bag slot, or the
 * button that expands the bag. Refresh picks the state and stores the CardInfo in the toggle's
 * data. Update keeps the new-card mark in step with the player's new-card set every frame. The
 * empty and expand buttons both lead to the same capacity check.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 卡牌背包插槽
/// 2015年3月9日
/// </summary>
public class CardBagSlot : ScrollCell
{
    public CardSlot CardSlot;
    public GameObject MainCardMark;
    public GameObject LockedMark;
    public GameObject NewMark;    
    public UIToggle SlotToggle;
    public Button EmptyBtn;
    public Button ExpandBtn;

    private CardInfo mCardInfo;

    void Update()
    {
        // Checked every frame, so the mark clears as soon as the id leaves CardId2New. A null card
        // hides the mark.
        NewMark.SetActive(null != mCardInfo && Data.PlayerDataMgr.User.CardId2New.ContainsKey(mCardInfo.Id));
    }

    void Start()
    {
        ExpandBtn.onClick.AddListener(OnExpandClick);
        EmptyBtn.onClick.AddListener(OnExpandClick);
    }

    /// <summary>
    /// 刷新
    /// </summary>
    /// <param name="bagCardInfo"></param>
    public void Refresh(BagCardInfo bagCardInfo)
    {
        mCardInfo = bagCardInfo.CardInfo;
        SlotToggle.data = bagCardInfo.CardInfo;

        switch (bagCardInfo.State)
        {
            case BagCardInfo.BagState.normal:
                {
                    CardSlot.gameObject.SetActive(true);
                    SlotToggle.gameObject.SetActive(true);
                    EmptyBtn.gameObject.SetActive(false);
                    ExpandBtn.gameObject.SetActive(false);

                    CardSlot.Refresh(mCardInfo.TemplateId, mCardInfo.Star, mCardInfo.Awakened,
                        mCardInfo.Level, false);

                    // The main card shows its own mark and never the lock mark, even when it is
                    // locked.
                    if (mCardInfo.Id == Data.PlayerDataMgr.User.BaseAttr.MainCardId)
                    {
                        MainCardMark.SetActive(true);
                        LockedMark.SetActive(false);
                    }
                    else
                    {
                        MainCardMark.SetActive(false);
                        LockedMark.SetActive(mCardInfo.Locked);
                    }

                    break;
                }
            case BagCardInfo.BagState.empty:
                {
                    CardSlot.gameObject.SetActive(false);
                    SlotToggle.gameObject.SetActive(false);
                    EmptyBtn.gameObject.SetActive(true);
                    ExpandBtn.gameObject.SetActive(false);

                    break;
                }
            // Any state other than normal or empty shows only the expand button.
            default:
                {
                    CardSlot.gameObject.SetActive(false);
                    SlotToggle.gameObject.SetActive(false);
                    EmptyBtn.gameObject.SetActive(false);
                    ExpandBtn.gameObject.SetActive(true);

                    break;
                }
        }
    }

    private void OnExpandClick()
    {
        garravex.Config dbcConfig = DbcManager.GetConfig();
        // Once bag capacity reaches the configured limit, an alert opens instead of the expand
        // panel.
        if (Data.PlayerDataMgr.User.BaseAttr.BagCapacity >= dbcConfig.card_bag_capacity_limit)
        {
            GameUI.Open(garravex.PanelId.alert,
                DbcManager.GetUIText(garravex.UIText.alert_card_bag_reach_limit));
        }
        else
        {
            GameUI.Open(garravex.PanelId.expand_bag);
        }
    }
}
