/*
 * Pages through a list of collection entries one card at a time, with a toggle that jumps between
 * a card's normal and awakened entries. OnStart wires the buttons and pulls the list and start
 * index through InvokeArgs into OnOpen, which stores them, clamps the index and calls PageTurn.
 * PageTurn sets the avatar and awaken controls, then Refresh draws the background, detail panel
 * and avatar animation. Every handler indexes mCardList at mCardIndex, so each one relies on
 * OnOpen having run first.
 */
using System.Collections.Generic;
using pb;
using UnityEngine;
using garravex;
using UnityEngine.UI;
using common;
using static Data;

public class PanelCollectionPage : PanelNormal
{
    public Animator AvatarAnimator;
    public Image AvatarBackground;
    public Image CardAvatar;
    public BaseCardDetail BaseCardDetail;
    public Tooltip AwakenTooltip;
    public TooltipAwakenSlot AwakenSlot;
    public Button AwakenedBtn;
    public Toggle AwakenedToggle;
    public Image NormalCheckmark;
    public Button PageLeftBtn;
    public Button PageRightBtn;
    public Button OkBtn;
    public Text OkBtnName;

    List<CollectionCard> mCardList;
    int mCardIndex;

    protected override void OnStart()
    {
        // 设置文本
        OkBtnName.text = DbcManager.GetUIText(UITextTitle.btn_ok);

        // 注册事件
        PageLeftBtn.onClick.AddListener(OnPageLeftClick);
        PageRightBtn.onClick.AddListener(OnPageRightClick);
        OkBtn.onClick.AddListener(OnOkClick);
        AwakenSlot.AwakenTooltip = AwakenTooltip;
        AwakenSlot.onClick.AddListener(OnAwakenedClick);

        // 打开
        this.InvokeArgs<List<CollectionCard>, int>(OnOpen);
    }

    void OnOpen(List<CollectionCard> cardList, int cardIndex)
    {
        mCardList = cardList;
        mCardIndex = cardIndex;
        // Clamps the start index: for example, -1 becomes 0 and hides the left button, and 7 in a
        // 5-entry list becomes 4 and hides the right button.
        if (mCardIndex <= 0)
        {
            mCardIndex = 0;
            PageLeftBtn.gameObject.SetActive(false);
        }
        else if (mCardIndex >= mCardList.Count - 1)
        {
            mCardIndex = mCardList.Count - 1;
            PageRightBtn.gameObject.SetActive(false);
        }

        PageTurn();
    }

    /// <summary>
    /// The background sprite name ends in the school's integer value, so school 2 loads
    /// card_school_bg_2. The avatar clip restarts from frame 0, so each page turn or toggle replays
    /// it.
    /// </summary>
    void Refresh(int templateId, bool awakened)
    {
        Card card = DbcManager.GetCard(templateId);
        AvatarBackground.sprite = Logic.LoadSprite("Prefab/Image",
            "card_school_bg_" + (int)card.school);
        AvatarBackground.SetNativeSize();

        // 刷新卡牌信息
        BaseCardDetail.RefreshNormalCard(templateId, awakened, 0, false);

        // 播放卡牌立绘动画
        AvatarAnimator.Play("collection_card_avatar_out", 0, 0);
    }

    /// <summary>
    /// An out-of-range index is logged and leaves the page unchanged. The awaken button is shown
    /// only when the config has both normal and awakened data and both are collectible; otherwise
    /// the slot's TemplateId is set to 0.
    /// </summary>
    void PageTurn()
    {
        // 获取收藏的卡片
        if (mCardIndex < 0 || mCardIndex >= mCardList.Count)
        {
            Debugger.LogError("PanelCollectionPage::PageTurn，索引超出范围：" + mCardIndex);
            return;
        }
        CollectionCard collectionCard = mCardList[mCardIndex];
        Card card = DbcManager.GetCard(collectionCard.TemplateId);

        // 设置头像
        CardAvatar.sprite = Logic.LoadSprite("Prefab/Card", card.image);
        CardAvatar.SetNativeSize();

        // 设置觉醒复选框
        if (card.normal_data == null || card.awakened_data == null ||
            !card.normal_data.can_be_collected || !card.awakened_data.can_be_collected)
        {
            AwakenedBtn.gameObject.SetActive(false);
            AwakenSlot.TemplateId = 0;
        }
        else
        {
            AwakenedBtn.gameObject.SetActive(true);
            AwakenedToggle.isOn = collectionCard.Awakened;
            NormalCheckmark.gameObject.SetActive(!AwakenedToggle.isOn);
            AwakenSlot.TemplateId = collectionCard.TemplateId;
            AwakenSlot.Awakened = collectionCard.Awakened;
        }

        Refresh(collectionCard.TemplateId, collectionCard.Awakened);
    }

    /// <summary>
    /// Returns the first entry that matches both the template id and the awakened flag. With no
    /// match it logs and returns the current index, so the page stays where it is.
    /// </summary>
    int GetCardIndex(int templateId, bool awakened)
    {
        for (int i = 0; i < mCardList.Count; ++i)
        {
            if (templateId == mCardList[i].TemplateId &&
                awakened == mCardList[i].Awakened)
            {
                return i;
            }
        }
        Debugger.LogErrorFormat("PanelCollectionPage，获取卡牌索引错误，template：{0}，awakened：{1}", templateId, awakened);
        return mCardIndex;
    }

    /// <summary>
    /// Flips the toggle and moves to the same template's entry in the new state, for example from a
    /// normal entry to its awakened twin at index 9. It refreshes the detail panel and slot but
    /// leaves the avatar sprite and paging buttons as they are.
    /// </summary>
    void OnAwakenedClick()
    {
        AwakenedToggle.isOn = !AwakenedToggle.isOn;
        NormalCheckmark.gameObject.SetActive(!AwakenedToggle.isOn);
        mCardIndex = GetCardIndex(mCardList[mCardIndex].TemplateId, AwakenedToggle.isOn);
        Refresh(mCardList[mCardIndex].TemplateId, mCardList[mCardIndex].Awakened);
        AwakenSlot.TemplateId = mCardList[mCardIndex].TemplateId;
        AwakenSlot.Awakened = mCardList[mCardIndex].Awakened;
    }

    void OnPageLeftClick()
    {
        // Moving left means an entry lies to the right, so the right button is reshown every time.
        mCardIndex -= 1;
        if (mCardIndex <= 0)
        {
            mCardIndex = 0;
            PageLeftBtn.gameObject.SetActive(false);
        }
        PageRightBtn.gameObject.SetActive(true);
        PageTurn();
    }

    void OnPageRightClick()
    {
        mCardIndex += 1;
        if (mCardIndex >= mCardList.Count - 1)
        {
            mCardIndex = mCardList.Count - 1;
            PageRightBtn.gameObject.SetActive(false);
        }
        PageLeftBtn.gameObject.SetActive(true);
        PageTurn();
    }

    void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
