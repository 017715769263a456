/*
 * Shows one summon option as a row in a scrolling list: an icon or card piece, a name, an optional
 * star range, an owned count and a needed level. Refresh hides every optional child first and then
 * turns on only the ones the option's kind needs. Regular scrolls and card-piece scrolls show a
 * toggle whose data is the SummonInfo. The plain card summon scroll shows a button instead, which
 * passes the SummonInfo to the ClickCall callback. Each frame, Update resizes the name so it fits
 * beside the star range when that is visible.
 */
using UnityEngine;
using UnityEngine.UI;
using static Data;

public class SummonBar : ScrollCell
{
    public CardPieceSlot CardPieceSlot;
    public Image ScrollIcon;
    public RectTransform ScrollNameLayout;
    public Text ScrollName;
    public RectTransform SummonStarLayout;
    public Text SummonStar;
    public GameObject ScrollCountLayout;
    public Text ScrollCountText;
    public Text ScrollCount;
    public GameObject NeedLevelLayout;
    public Text NeedLevelText;
    public Text NeedLevel;
    public UIToggle BarToggle;
    public Button BarBtn;

    private HorizontalLayoutGroup mScrollNameLayoutGroup;
    private LayoutElement mScrollNameLayoutElement;

    /// <summary>
    /// Set through ClickCall by the owner; OnBarClick reads it, and BarBtn is only visible for the
    /// plain card summon scroll.
    /// </summary>
    private Callback<SummonInfo> mClickCall;
    private SummonInfo mSummonInfo;

    public commdef.SCROLL_TYPE ScrollType
    {
        // Before the first Refresh there is no info, so this reports SCROLL_TYPE_NONE instead of
        // throwing.
        get { return mSummonInfo == null ? commdef.SCROLL_TYPE.SCROLL_TYPE_NONE : mSummonInfo.ScrollType; }
    }

    public Callback<SummonInfo> ClickCall
    {
        set { mClickCall = value; }
    }

    private void Start()
    {
        NeedLevelText.text = DbcManager.GetUIText(garravex.UIText.text_need_level);
        // These layout components are cached here because Update reads them every frame, and Unity
        // runs Start before the first Update.
        mScrollNameLayoutGroup = ScrollNameLayout.GetComponent<HorizontalLayoutGroup>();
        mScrollNameLayoutElement = ScrollName.GetComponent<LayoutElement>();

        BarBtn.onClick.AddListener(OnBarClick);
    }

    private void Update()
    {
        if (SummonStarLayout.gameObject.activeSelf == true)
        {
            // The name takes whatever width is left in the row. For example, a 300-wide row with a
            // 60-wide star range and spacing 10 gives 230; with the star range hidden it gives
            // 290.
            mScrollNameLayoutElement.preferredWidth = ScrollNameLayout.sizeDelta.x - SummonStarLayout.sizeDelta.x - mScrollNameLayoutGroup.spacing;
        }
        else
        {
            mScrollNameLayoutElement.preferredWidth = ScrollNameLayout.sizeDelta.x - mScrollNameLayoutGroup.spacing;
        }
    }

    /// <summary>
    /// Maps a summon type to its star-range label and shows the range. Types not listed leave the
    /// layout as Refresh set it, which is hidden.
    /// </summary>
    private void SetSummonStar(commdef.SUMMON_TYPE type)
    {
        switch (type)
        {
            case commdef.SUMMON_TYPE.WATER_FIRE_WOOD_123:
                SummonStar.text = "1~3";
                SummonStarLayout.gameObject.SetActive(true);
                break;
            case commdef.SUMMON_TYPE.WATER_FIRE_WOOD_345:
            case commdef.SUMMON_TYPE.FIRE_345:
            case commdef.SUMMON_TYPE.WATER_345:
            case commdef.SUMMON_TYPE.WOOD_345:
            case commdef.SUMMON_TYPE.LIGHT_DARK_345:
            case commdef.SUMMON_TYPE.SPECIAL_345:
                SummonStar.text = "3~5";
                SummonStarLayout.gameObject.SetActive(true);
                break;
            case commdef.SUMMON_TYPE.WATER_FIRE_WOOD_45:
            case commdef.SUMMON_TYPE.SPECIAL_45:
                SummonStar.text = "4~5";
                SummonStarLayout.gameObject.SetActive(true);
                break;
            case commdef.SUMMON_TYPE.WATER_FIRE_WOOD_5:
            case commdef.SUMMON_TYPE.SPECIAL_5:
            case commdef.SUMMON_TYPE.WATER_FIRE_WOOD_IFRIT:
                SummonStar.text = "5";
                SummonStarLayout.gameObject.SetActive(true);
                break;
        }
    }

    public void Refresh(SummonInfo summonInfo)
    {
        mSummonInfo = summonInfo;
        // The toggle carries the whole SummonInfo as its data, even in branches where the toggle
        // stays hidden.
        BarToggle.data = mSummonInfo;
        // Every optional child is hidden first, so a reused cell shows nothing left over from its
        // previous row.
        CardPieceSlot.gameObject.SetActive(false);
        ScrollIcon.gameObject.SetActive(false);
        SummonStarLayout.gameObject.SetActive(false);
        ScrollCountText.gameObject.SetActive(false);
        ScrollCount.gameObject.SetActive(false);
        NeedLevelLayout.SetActive(false);
        BarToggle.gameObject.SetActive(false);
        BarBtn.gameObject.SetActive(false);

        // Regular scrolls all show the toggle; they differ only in where the owned count comes
        // from and how its label reads.
        if (mSummonInfo.IsCardPiece == false)
        {
            BarToggle.gameObject.SetActive(true);

            switch (mSummonInfo.ScrollType)
            {
                case commdef.SCROLL_TYPE.SCROLL_FRIEND:
                    {
                        ScrollIcon.gameObject.SetActive(true);
                        ScrollCountText.gameObject.SetActive(true);
                        ScrollCount.gameObject.SetActive(true);

                        garravex.Summon dbcSummon = DbcManager.GetSummon(mSummonInfo.ScrollType);
                        ScrollIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", dbcSummon.icon);
                        ScrollName.text = DbcManager.GetGlobalText(dbcSummon.name_lang_id);
                        SetSummonStar(dbcSummon.summon_type);

                        // Friend scrolls count the player's friend points instead of an owned
                        // scroll count.
                        int ownScrollCount = PlayerDataMgr.User.BaseAttr.FriendPoint;
                        ScrollCountText.text = DbcManager.GetUIText(garravex.UIText.text_own_count);
                        // When more than one is needed the text is owned/needed, with group
                        // separators on the owned part, so 1234 owned and 5 needed reads "1,234/5"
                        // in a culture that uses commas. Otherwise only the owned number is shown.
                        ScrollCount.text = dbcSummon.need_count > 1 ? string.Format("{0:N0}/{1}", ownScrollCount, dbcSummon.need_count) : ownScrollCount.ToString();

                        // A need_level of 0 or less means no level requirement, so that row stays
                        // hidden.
                        if (dbcSummon.need_level > 0)
                        {
                            NeedLevelLayout.SetActive(true);
                            NeedLevel.text = dbcSummon.need_level.ToString();
                        }
                    }
                    break;
                case commdef.SCROLL_TYPE.SCROLL_DIAMOND:
                    {
                        ScrollIcon.gameObject.SetActive(true);
                        ScrollCountText.gameObject.SetActive(true);
                        ScrollCount.gameObject.SetActive(true);

                        garravex.Summon dbcSummon = DbcManager.GetSummon(mSummonInfo.ScrollType);
                        ScrollIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", dbcSummon.icon);
                        ScrollName.text = DbcManager.GetGlobalText(dbcSummon.name_lang_id);
                        SetSummonStar(dbcSummon.summon_type);

                        // Diamond scrolls label the count with the diamond resource's own name
                        // followed by a colon, instead of the generic owned-count text.
                        garravex.GameResource dbcGmaeResource = DbcManager.GetGameResource(commdef.GAME_RESOURCE_TYPE.GR_DIAMOND);
                        int ownScrollCount = PlayerDataMgr.User.BaseAttr.Diamond;
                        ScrollCountText.text = DbcManager.GetGlobalText(dbcGmaeResource.name_lang_id) + DbcManager.GetUIText(garravex.UIText.punctuation_colon);
                        ScrollCount.text = dbcSummon.need_count > 1 ? string.Format("{0:N0}/{1}", ownScrollCount, dbcSummon.need_count) : ownScrollCount.ToString();

                        if (dbcSummon.need_level > 0)
                        {
                            NeedLevelLayout.SetActive(true);
                            NeedLevel.text = dbcSummon.need_level.ToString();
                        }
                    }
                    break;
                case commdef.SCROLL_TYPE.SCROLL_PIECE_IFRIT:
                    {
                        // This branch shows the card piece in place of the scroll icon and never
                        // calls SetSummonStar, so no star range appears.
                        CardPieceSlot.gameObject.SetActive(true);
                        ScrollCountText.gameObject.SetActive(true);
                        ScrollCount.gameObject.SetActive(true);

                        CardPieceSlot.Refresh(mSummonInfo.ScrollType, mSummonInfo.CardPieceTemplateId, false, 0);

                        garravex.Config dbcConfig = DbcManager.GetConfig();
                        // The row's name comes from the card named by the config's
                        // fire_ifrit_template_id, not from the summon table.
                        garravex.Card dbcCard = DbcManager.GetCard(dbcConfig.fire_ifrit_template_id);
                        ScrollName.text = string.Format(DbcManager.GetUIText(garravex.UIText.text_summon_xxx), DbcManager.GetGlobalText(dbcCard.name_lang_id));

                        garravex.Summon dbcSummon = DbcManager.GetSummon(mSummonInfo.ScrollType);
                        int ownScrollCount;
                        // A scroll type missing from the dictionary leaves the count at int's
                        // default 0.
                        PlayerDataMgr.User.ScrollType2Count.TryGetValue(mSummonInfo.ScrollType, out ownScrollCount);
                        ScrollCountText.text = DbcManager.GetUIText(garravex.UIText.text_own_count);
                        ScrollCount.text = dbcSummon.need_count > 1 ? string.Format("{0:N0}/{1}", ownScrollCount, dbcSummon.need_count) : ownScrollCount.ToString();

                        if (dbcSummon.need_level > 0)
                        {
                            NeedLevelLayout.SetActive(true);
                            NeedLevel.text = dbcSummon.need_level.ToString();
                        }
                    }
                    break;
                default:
                    {
                        ScrollIcon.gameObject.SetActive(true);
                        ScrollCountText.gameObject.SetActive(true);
                        ScrollCount.gameObject.SetActive(true);

                        // Any other scroll type takes its icon, name and star range from the
                        // summon table and its count from ScrollType2Count.
                        garravex.Summon dbcSummon = DbcManager.GetSummon(mSummonInfo.ScrollType);
                        ScrollIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", dbcSummon.icon);
                        ScrollName.text = DbcManager.GetGlobalText(dbcSummon.name_lang_id);
                        SetSummonStar(dbcSummon.summon_type);

                        int ownScrollCount;
                        PlayerDataMgr.User.ScrollType2Count.TryGetValue(mSummonInfo.ScrollType, out ownScrollCount);
                        ScrollCountText.text = DbcManager.GetUIText(garravex.UIText.text_own_count);
                        ScrollCount.text = dbcSummon.need_count > 1 ? string.Format("{0:N0}/{1}", ownScrollCount, dbcSummon.need_count) : ownScrollCount.ToString();

                        if (dbcSummon.need_level > 0)
                        {
                            NeedLevelLayout.SetActive(true);
                            NeedLevel.text = dbcSummon.need_level.ToString();
                        }
                    }
                    break;
            }
        }
        else
        {
            // A template id of 0 marks the generic card summon scroll, which gets the click button
            // and neither a count nor the toggle.
            if (mSummonInfo.CardPieceTemplateId == 0)
            {   // 卡牌召唤卷
                ScrollIcon.gameObject.SetActive(true);
                BarBtn.gameObject.SetActive(true);

                ScrollIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "icon_card_piece");
                ScrollName.text = DbcManager.GetUIText(garravex.UIText.text_card_summon_scroll);
            }
            else
            {   // 卡牌碎片召唤卷
                CardPieceSlot.gameObject.SetActive(true);
                ScrollCountText.gameObject.SetActive(true);
                ScrollCount.gameObject.SetActive(true);
                BarToggle.gameObject.SetActive(true);

                garravex.Card dbcCard = DbcManager.GetCard(mSummonInfo.CardPieceTemplateId);

                CardPieceSlot.Refresh(mSummonInfo.ScrollType, mSummonInfo.CardPieceTemplateId, false, 0);
                ScrollName.text = string.Format(DbcManager.GetUIText(garravex.UIText.text_summon_xxx), DbcManager.GetGlobalText(dbcCard.name_lang_id));
                // The cost of a piece summon depends on the card's born star, through the
                // SummonPiece table.
                garravex.SummonPiece dbcSummonPiece = DbcManager.GetSummonPiece(dbcCard.born_star);
                int ownCardPieceCount;
                PlayerDataMgr.User.CardTemplateId2PieceCount.TryGetValue(mSummonInfo.CardPieceTemplateId, out ownCardPieceCount);
                ScrollCountText.text = DbcManager.GetUIText(garravex.UIText.text_own_count);
                // Same owned/needed format as the scroll rows, but using count_need from the
                // SummonPiece table and the per-template piece count, which is 0 when missing. No
                // need-level row is shown here.
                ScrollCount.text = dbcSummonPiece.count_need > 1 ? string.Format("{0:N0}/{1}", ownCardPieceCount, dbcSummonPiece.count_need) : ownCardPieceCount.ToString();
            }
        }
    }

    private void OnBarClick()
    {
        if (mClickCall != null)
        {
            mClickCall(mSummonInfo);
        }
    }
}
