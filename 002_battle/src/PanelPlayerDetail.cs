/*
 * Shows a player's cards as a large card view for the selected card and a recycled scrolling grid
 * of bag slots that share one toggle group. The list arrives through InvokeArgs and is sorted by
 * star, level, awakened flag and template id. The first card becomes the selection, which is
 * stored in the base class's data field. Turning a slot's toggle on stores that slot's card as the
 * selection and redraws the card view. Cells rebuilt by the scroll optimizer set their toggle from
 * a comparison with that selection.
 */
using UnityEngine;
using UnityEngine.UI;
using commdef;
using garravex;
using pb;
using common;
using System.Collections.Generic;

public class PanelPlayerDetail : PanelSheetNormal
{
    public Text PanelName;

    public Animator AvatarAnimator;
    #region Card View
    public Image AvatarBackground;

    public Image CardAvatar;

    public Image CardSchoolIcon;
    
    public Text CardLevel;

    public Text CardName;

    public CardStar Star;
    #endregion

    public ScrollRect ListScroll;

    public UIGridLayoutGroup ListBagGridLayout;

    public UIToggleGroup ListBagSlotToggleGroup;

    public Button CloseBtn;

    private Object mCellPrefab;
    /// <summary>
    /// Sorted card list; its order sets both the grid order and the default selection.
    /// </summary>
    private List<pb.common.Card> mCardList;
    private ScrollOptimizer1 mScrollOptimizer = null;

    void Update()
    {
        if (mScrollOptimizer != null)
        {
            mScrollOptimizer.Update();
        }
    }

    protected override void OnBegin()
    {
        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);
        
        CloseBtn.onClick.AddListener(OnCloseClick);

        InvokeArgs<List<pb.common.Card>>(OnOpen);
    }

    private void OnOpen(List<pb.common.Card> list)
    {
        // The list is sorted in place, so the caller's own list is reordered too.
        if (list.Count > 1)
        {
            list.Sort(new SortCompare());
        }
        mCardList = list;

        // With an empty list nothing is selected and the card view is left unchanged.
        if (mCardList.Count > 0)
        {
            pb.common.Card card = mCardList[0];
            data = card;
            CardViewUpdate(card);
        }

        mCellPrefab = ResourceManager.Load("Prefab/Common", "PlayerCardBagSlot");
        mScrollOptimizer = new ScrollOptimizer1(ListBagGridLayout, OnBuildCell, OnUpdateCell);
        mScrollOptimizer.SetMaxCell(mCardList.Count);
        mScrollOptimizer.start = true;

        SetTableOn(PanelTableId.player_detail_panel_table_info);
    }

    private GameObject OnBuildCell(int index)
    {
        return index < mCardList.Count ? Instantiate(mCellPrefab) as GameObject : null;
    }

    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < mCardList.Count)
        {
            pb.common.Card card = mCardList[index];
            // The current selection, compared by reference below.
            pb.common.Card bagCard = data as pb.common.Card;
            PlayerCardBagSlot bagSlot = cell as PlayerCardBagSlot;
            bagSlot.Refresh(card);
            // Listeners are removed, and re-added only after isOn is set, so a recycled cell never
            // holds more than one OnBagSlotChanged listener and its state is restored with none
            // attached.
            bagSlot.SlotToggle.onValueChanged.RemoveAllListeners();
            bagSlot.SlotToggle.group = ListBagSlotToggleGroup;
            // Reference equality: only the slot holding the selected card object is turned on.
            bagSlot.SlotToggle.isOn = (bagCard == card);
            bagSlot.SlotToggle.onValueChanged.AddListener(OnBagSlotChanged);
        }
    }

    private void CardViewUpdate(pb.common.Card card)
    {
        garravex.Card dbcCard = DbcManager.GetCard(card.template_id);
        // Background and school icon sprite names end in the school enum's integer; for example,
        // school 2 gives card_school_bg_2.
        AvatarBackground.sprite = common.Logic.LoadSprite("Prefab/Image", "card_school_bg_" + (int)dbcCard.school);
        AvatarBackground.SetNativeSize();
        CardAvatar.sprite = common.Logic.LoadSprite("Prefab/Card", dbcCard.image);
        CardAvatar.SetNativeSize();
        CardSchoolIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "card_school_icon_" + (int)dbcCard.school);
        CardLevel.text = "Lv." + card.level;
        CardName.text = DbcManager.GetGlobalText(dbcCard.name_lang_id);
        Star.Refresh(card.star, card.awakened);
        // Restarts the avatar animation from its first frame on each selection.
        AvatarAnimator.Play("bag_card_avatar_out", 0, 0);
    }

    private void OnBagSlotChanged(bool value, object data)
    {
        // Toggle-off events and slots without data are ignored, so the slot turning off as another
        // turns on does not change the selection.
        if (false == value || null == data)
        {
            return;
        }

        this.data = data;
        CardViewUpdate(data as pb.common.Card);
    }

    private void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }

    private class SortCompare : IComparer<pb.common.Card>
    {
        /// <summary>
        /// Returns -1 when card1 should come first. For example, two 5-star cards at levels 30 and
        /// 40 put the level 40 card first, and the awakened flag decides only between cards equal
        /// in star and level.
        /// </summary>
        public int Compare(pb.common.Card card1, pb.common.Card card2)
        {
            //星级-等级-觉醒-卡牌ID   (降序)
            if (card1.star > card2.star) { return -1; }
            if (card1.star < card2.star) { return 1; }

            if (card1.level > card2.level) { return -1; }
            if (card1.level < card2.level) { return 1; }

            if (card1.awakened && false == card2.awakened) { return -1; }
            if (false == card1.awakened && card2.awakened) { return 1; }

            if (card1.template_id > card2.template_id) { return -1; }
            if (card1.template_id < card2.template_id) { return 1; }

            return 0;
        }
    }
}
