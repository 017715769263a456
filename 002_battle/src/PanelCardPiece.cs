/*
 * Popup that lists the player's card pieces, plus the Ifrit scroll piece stack, in a scrolling
 * grid of CardPieceBagSlot cells. OnStart builds the list once, shows the "no card piece" text
 * when it is empty, loads the cell prefab and sets up the optimizer with the list's count. Each
 * cell receives its entry's scroll type and template id through CardPieceBagSlot.Refresh. The list
 * is not rebuilt while the panel stays open.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using common;
using pb;
using dbc = garravex;
using System.Collections.Generic;
using System.Linq;
using System;

public class PanelCardPiece : PanelPopupLarge
{
    public Text PanelName;
    public ScrollRect PieceScroll;
    public UIGridLayoutGroup GridLayoutGroup;
    public Text NoPieceText;
    public Button CloseBtn;

    private UnityEngine.Object mCellPrefab;
    private List<CardPieceInfo> mCardPieceInfoList;
    private ScrollOptimizer1 mScrollOptimizer;

    private void Update()
    {
        if (mScrollOptimizer != null)
            mScrollOptimizer.Update();
    }

    protected override void OnPreStart()
    {
        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);
        NoPieceText.text = DbcManager.GetUIText(garravex.UIText.text_no_card_piece);
        NoPieceText.gameObject.SetActive(false);
    }

    protected override void OnStart()
    {
        CloseBtn.onClick.AddListener(OnCloseClick);

        // The list must exist before SetMaxCell below, and before the empty check that undoes the
        // hiding done in OnPreStart.
        mCardPieceInfoList = BuildCardPieceInfo();
        NoPieceText.gameObject.SetActive(mCardPieceInfoList.Count == 0);
        mCellPrefab = ResourceManager.Load("Prefab/City/Summon", "CardPieceBagSlot");
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
        mScrollOptimizer.SetMaxCell(mCardPieceInfoList.Count);
        mScrollOptimizer.start = true;
    }

    private GameObject OnBuildCell(int index)
    {
        return index < mCardPieceInfoList.Count ? UnityEngine.Object.Instantiate(mCellPrefab) as GameObject : null;
    }

    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < mCardPieceInfoList.Count)
        {
            CardPieceBagSlot slot = cell as CardPieceBagSlot;
            slot.Refresh(mCardPieceInfoList[index].CardPieceScrollType, mCardPieceInfoList[index].CardPieceTemplateId);
        }
    }

    private List<CardPieceInfo> BuildCardPieceInfo()
    {
        // Cards whose piece count is 0 are dropped. Card entries set only the template id and
        // leave the scroll type field unassigned.
        var result = Data.PlayerDataMgr.User.CardTemplateId2PieceCount.Where(kv => kv.Value != 0)
            .Select(kv => new CardPieceInfo { CardPieceTemplateId = kv.Key })
            .ToList();

        int ifritStoneCount;
        // The Ifrit entry is added only when the key exists and its count is above 0. A missing
        // key makes TryGetValue return false.
        if (Data.PlayerDataMgr.User.ScrollType2Count.TryGetValue(commdef.SCROLL_TYPE.SCROLL_PIECE_IFRIT, out ifritStoneCount) && ifritStoneCount > 0)
        {
            result.Add(new CardPieceInfo { CardPieceScrollType = commdef.SCROLL_TYPE.SCROLL_PIECE_IFRIT });
        }

        // Lists of 0 or 1 entries are already in order, so sorting is skipped.
        if (result.Count > 1)
            result.Sort(new CardPieceSortCompare());

        return result;
    }

    private void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }

    private class CardPieceInfo
    {
        public commdef.SCROLL_TYPE CardPieceScrollType;
        public int CardPieceTemplateId;
    }

    /// <summary>
    /// When either entry is a scroll, entries are ordered by scroll type. With two card pieces,
    /// they are ordered by template id. For example, a card piece (SCROLL_TYPE_NONE) against the Ifrit
    /// entry is ordered by their scroll-type values.
    /// </summary>
    private class CardPieceSortCompare : IComparer<CardPieceInfo>
    {
        public int Compare(CardPieceInfo piece1, CardPieceInfo piece2)
        {
            if (piece1.CardPieceScrollType != commdef.SCROLL_TYPE.SCROLL_TYPE_NONE || piece2.CardPieceScrollType != commdef.SCROLL_TYPE.SCROLL_TYPE_NONE)
            {
                if (piece1.CardPieceScrollType < piece2.CardPieceScrollType)
                    return -1;
                else if (piece1.CardPieceScrollType > piece2.CardPieceScrollType)
                    return 1;
            }
            else
            {
                // Two card pieces compare by id. For example, ids 1001 and 1003 give -1, so 1001
                // comes first.
                if (piece1.CardPieceTemplateId < piece2.CardPieceTemplateId)
                    return -1;
                else if (piece1.CardPieceTemplateId > piece2.CardPieceTemplateId)
                    return 1;
            }

            // Reached when both the scroll types match and, for card pieces, the ids match.
            return 0;
        }
    }
}
