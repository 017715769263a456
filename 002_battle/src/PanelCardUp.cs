/*
 * Runs the card upgrade screen. The player checks one target card and then up to one card per
 * material slot from a scrolling bag grid. RefreshCardUp treats a target below its star's max
 * level as level-up mode, and one at max level but below the max star as evolution mode, and sets
 * the previews, costs and button states to match. Selection lives only in CardUpSlot and
 * MaterialSlotList; every change calls RefreshCardUp, which then redraws the grid cells. Active
 * buttons open confirm popups with this panel, the card id and the material ids; those popups call
 * SwitchProcedure, and the current procedure is ticked in Update.
 */
using System.Collections.Generic;
using garravex;
using pb;
using pb.card;
using pb.user;
using UnityEngine;
using UnityEngine.UI;

public class PanelCardUp : PanelNormal
{
    public GameObject MainContainer;
    public Text PanelName;
    public Text Gold;
    public Text Diamond;

    public CardUpSlot CardUpSlot;
    public CardUpMaterialSlot[] MaterialSlotList;
    public CardUpPreview CardUpPreview;
    public ScrollRect CardScroll;
    public UIGridLayoutGroup GridLayoutGroup;

    public Button EvolveGiftBtn;
    public Text EvolveGiftBtnName;
    public Button CardUpBtn;
    public Text CardUpBtnName;
    public Button CardUpLockedBtn;
    public Text CardUpLockedBtnName;
    public Text CardUpCost;
    public Button EvolveBtn;
    public Text EvolveBtnName;
    public Button EvolveLockedBtn;
    public Text EvolveLockedBtnName;
    public Text EvolveCost;
    public GameObject EvolveActivatedEffect;
    public Button CloseBtn;

    [Space]
    public Animator CardUpAnimator;
    public CardSlot[] CardUpMaterial34;
    public Image CardUpAvatarBackground;
    public Image CardUpAvatar;
    public CardSlot[] CardUpMaterial012;
    public Button SkipBtn;

    /// <summary>
    /// Bag cell prefab, loaded once in OnStart and cloned by OnBuildCell for each cell the scroll
    /// optimizer builds.
    /// </summary>
    private Object mCellPrefab;
    /// <summary>
    /// Sorted bag cards padded with trailing nulls to a whole grid row; list index equals grid cell
    /// index.
    /// </summary>
    private List<CardInfo> mCardInfoList;
    private ScrollOptimizer1 mScrollOptimizer;
    /// <summary>
    /// At most one procedure is current; replace it only through SwitchProcedure so the old one
    /// gets End.
    /// </summary>
    private CardUpProcedure mCurrentProcedure;

    public PanelCardUp()
    {
    }

    /// <summary>
    /// Both fields are null until set, so each is ticked only when present.
    /// </summary>
    private void Update()
    {
        if (mScrollOptimizer != null)
        {
            mScrollOptimizer.Update();
        }

        if (mCurrentProcedure != null)
        {
            mCurrentProcedure.Update();
        }
    }

    protected override void OnStart()
    {
        RegisterProtocolEvent<pb.user.S_UPDATE>(OPCODE.USER_S_UPDATE, OnUserUpdate);
        RegisterProtocolEvent<S_ADD>(OPCODE.CARD_S_ADD, OnAddCard);

        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);

        EvolveGiftBtnName.text = DbcManager.GetUIText(UIText.btn_evolve_gift);
        CardUpLockedBtnName.text = CardUpBtnName.text = DbcManager.GetUIText(UIText.btn_up);
        EvolveLockedBtnName.text = EvolveBtnName.text = DbcManager.GetUIText(UIText.btn_evolve);

        EvolveGiftBtn.onClick.AddListener(OnEvolveGiftClick);
        CardUpBtn.onClick.AddListener(OnCardUpClick);
        CardUpLockedBtn.onClick.AddListener(OnCardUpLockedClick);
        EvolveBtn.onClick.AddListener(OnEvolveClick);
        EvolveLockedBtn.onClick.AddListener(OnEvolveLockedClick);
        CloseBtn.onClick.AddListener(OnCloseClick);

        // The slots are cleared and their callbacks wired before RefreshCardUp, because it reads
        // them to set every button and cost.
        CardUpSlot.Refresh(null);
        CardUpSlot.ClickCall = OnCardUpSlotClick;
        for (int i = 0; i < MaterialSlotList.Length; i++)
        {
            MaterialSlotList[i].Refresh(null);
            MaterialSlotList[i].SetMaterialStar(0);
            MaterialSlotList[i].ClickCallback = OnMaterialSlotClick;
        }

        // This first call runs before mScrollOptimizer exists, which is why RefreshCardUp
        // null-checks it.
        RefreshCardUp();

        BuildCardInfoList();

        mCellPrefab = ResourceManager.Load("Prefab/City/CardUp", "CardUpBagSlot");
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
        // The count includes the padding nulls, so the optimizer always sees full rows.
        mScrollOptimizer.SetMaxCell(mCardInfoList.Count);
        mScrollOptimizer.start = true;

        // Passing null is fine because the handler ignores its message and reads gold and diamond
        // straight from player data.
        OnUserUpdate(null);
    }

    protected override void OnDestroyed()
    {
        SwitchProcedure(null);
    }

    private void OnUserUpdate(pb.user.S_UPDATE msg)
    {
        // N0 means no decimals with the current culture's group separators.
        Gold.text = Data.PlayerDataMgr.User.BaseAttr.Gold.ToString("N0");
        Diamond.text = Data.PlayerDataMgr.User.BaseAttr.Diamond.ToString("N0");
    }

    private void OnAddCard(S_ADD msg)
    {
        // A new card changes the sort order and padding, so the list and cell count are rebuilt;
        // the selected slots keep their own CardInfo references.
        BuildCardInfoList();
        mScrollOptimizer.SetMaxCell(mCardInfoList.Count);
        RefreshCardUp();
    }

    private GameObject OnBuildCell(int index)
    {
        if (index >= mCardInfoList.Count)
        {
            return null;
        }
        return Instantiate(mCellPrefab) as GameObject;
    }

    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index >= mCardInfoList.Count)
        {
            return;
        }

        CardUpBagSlot slot = (CardUpBagSlot)cell;
        slot.Refresh(mCardInfoList[index]);
        // SlotId is 1-based while index is 0-based.
        slot.SlotId = index + 1;

        // Removing the listeners first keeps a reused cell from stacking handlers, and keeps any
        // toggle change made by the refresh below from reaching OnBagSlotChanged.
        slot.SlotToggle.onValueChanged.RemoveAllListeners();
        CardInfo headCardInfo = CardUpSlot.CardInfo;
        // Each cell gets exactly one of four flags. The cases are: no target chosen, this cell is
        // the target, this cell is a chosen material, or none of these. In the last case the flag
        // is true only when no material slot is free. With a target chosen, padding cells have no
        // CardInfo and fall into that last case.
        if (headCardInfo == null)
        {
            slot.Refresh(true, false, false, false);
        }
        else if (slot.CardInfo != null && headCardInfo.Id == slot.CardInfo.Id)
        {
            slot.Refresh(false, true, false, false);
        }
        else
        {
            List<int> materialList = GetMaterial();
            if (materialList != null && slot.CardInfo != null && materialList.Contains(slot.CardInfo.Id))
            {
                slot.Refresh(false, false, true, false);
            }
            else
            {
                bool isLock = GetEmptyMaterialSlotIndex() < 0;
                slot.Refresh(false, false, false, isLock);
            }
        }
        slot.SlotToggle.onValueChanged.AddListener(OnBagSlotChanged);
    }

    public void Refresh()
    {
        OnUserUpdate(null);
        BuildCardInfoList();
        mScrollOptimizer.SetMaxCell(mCardInfoList.Count);
        RefreshCardUp();
    }

    /// <summary>
    /// Example of the padding: 10 cards in 4 columns gives 10 % 4 = 2, so fillCount = 4 - 2 = 2 and
    /// the list ends with 12 entries.
    /// </summary>
    private void BuildCardInfoList()
    {
        mCardInfoList = common.Logic.SortBagCard();

        // Not enough to fill whole line
        if (mCardInfoList.Count % GridLayoutGroup.constraintCount != 0)
        {
            int fillCount = GridLayoutGroup.constraintCount - (mCardInfoList.Count % GridLayoutGroup.constraintCount);
            for (int i = 0; i < fillCount; i++)
            {
                mCardInfoList.Add(null);
            }
        }
    }

    private void RefreshCardUp()
    {
        // Three modes follow, chosen by the target card: none selected, below max level
        // (level-up), or at max level (evolution, if below the max star).
        CardInfo cardInfo = CardUpSlot.CardInfo;
        if (cardInfo == null)
        {
            for (int i = 0; i < MaterialSlotList.Length; i++)
            {
                MaterialSlotList[i].Refresh(null);
                MaterialSlotList[i].SetMaterialStar(0);
            }
            CardUpPreview.gameObject.SetActive(false);

            CardUpBtn.gameObject.SetActive(false);
            CardUpLockedBtn.gameObject.SetActive(true);

            EvolveBtn.gameObject.SetActive(false);
            EvolveLockedBtn.gameObject.SetActive(true);
            EvolveActivatedEffect.SetActive(false);

            CardUpCost.text = "0";
            EvolveCost.text = "0";
        }
        else
        {
            List<int> materialList = GetMaterial();
            CardMaxLevel dbcCardMaxLevel = DbcManager.GetCardMaxLevel(cardInfo.Star);
            // Level-up mode: the evolve button stays locked, and the preview shows the exp the
            // current materials would add.
            if (cardInfo.Level < dbcCardMaxLevel.max_level)
            {
                // CardUp
                for (int i = 0; i < MaterialSlotList.Length; i++)
                {
                    MaterialSlotList[i].SetMaterialStar(0);
                }
                CardUpPreview.gameObject.SetActive(true);
                int exp = GetMaterialExp();
                CardUpPreview.CardUpPreviewRefresh(cardInfo, exp);
                EvolveBtn.gameObject.SetActive(false);
                EvolveLockedBtn.gameObject.SetActive(true);
                EvolveActivatedEffect.SetActive(false);
                EvolveCost.text = "0";
            }
            else
            {
                Config dbcConfig = DbcManager.GetConfig();
                // Evolution mode: the card is at its star's max level and can still gain a star.
                if (cardInfo.Star < dbcConfig.card_max_star)
                {
                    // Evolution
                    for (int i = 0; i < MaterialSlotList.Length; i++)
                    {
                        // Marks the first Star slots with the star each material must have. For
                        // example, a 3-star target shows 3 on slots 0 to 2 and 0 on the rest. This
                        // matches IsEvolveMaterialStarError.
                        MaterialSlotList[i].SetMaterialStar(i < cardInfo.Star ? cardInfo.Star : 0);
                    }
                    CardUpPreview.gameObject.SetActive(true);
                    CardUpPreview.EvolutionPreviewRefresh(cardInfo);
                    // The evolve button unlocks only with exactly Star materials, all at the
                    // target's star; the glow effect below is shown even while it is locked.
                    if (materialList.Count == 0 || IsEvolveMaterialStarError(cardInfo.Star, materialList))
                    {
                        EvolveBtn.gameObject.SetActive(false);
                        EvolveLockedBtn.gameObject.SetActive(true);
                    }
                    else
                    {
                        EvolveBtn.gameObject.SetActive(true);
                        EvolveLockedBtn.gameObject.SetActive(false);
                    }
                    EvolveActivatedEffect.SetActive(true);
                    EvolveCost.text = dbcCardMaxLevel.evolution_cost.ToString();
                }
                else
                {
                    // Max-star cards at max level have nothing to evolve into, so the preview is
                    // hidden.
                    for (int i = 0; i < MaterialSlotList.Length; i++)
                    {
                        MaterialSlotList[i].SetMaterialStar(0);
                    }
                    CardUpPreview.gameObject.SetActive(false);
                    EvolveBtn.gameObject.SetActive(false);
                    EvolveLockedBtn.gameObject.SetActive(true);
                    EvolveActivatedEffect.SetActive(false);
                    EvolveCost.text = "0";

                }

            }

            // In every mode the level-up button depends only on whether any material is chosen. At
            // max level, OnCardUpClick routes it to the spell-only popup.
            if (materialList.Count > 0)
            {
                CardUpBtn.gameObject.SetActive(true);
                CardUpLockedBtn.gameObject.SetActive(false);
            }
            else
            {
                CardUpBtn.gameObject.SetActive(false);
                CardUpLockedBtn.gameObject.SetActive(true);
            }

            int moneyCost = GetCardUpCost();
            CardUpCost.text = moneyCost.ToString();
        }

        if (mScrollOptimizer != null)
        {
            mScrollOptimizer.UpdateCell();
        }
    }

    /// <summary>
    /// Returns the first free material slot in order, or -1 when every slot is filled.
    /// </summary>
    private int GetEmptyMaterialSlotIndex()
    {
        for (int i = 0; i < MaterialSlotList.Length; i++)
        {
            if (MaterialSlotList[i].CardInfo == null)
            {
                return i;
            }
        }
        return -1;
    }

    private int GetMaterialIndex(int cardId)
    {
        for (int i = 0; i < MaterialSlotList.Length; i++)
        {
            if (MaterialSlotList[i].CardInfo != null && cardId == MaterialSlotList[i].CardInfo.Id)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Totals the exp a card has absorbed. It adds all level-ups at each lower star up to that
    /// star's max level, then the level-ups below the current level at the current star, then the
    /// leftover Exp. For example, a 2-star card at level 3 with Exp 50 adds GetCardLevelUp(1, 1) up
    /// to the level below star 1's max, then GetCardLevelUp(2, 1) and (2, 2), then 50.
    /// </summary>
    private int GetCardExp(CardInfo cardInfo)
    {
        int exp = cardInfo.Exp;
        for (int star = 1; star <= cardInfo.Star; ++star)
        {
            // A level-1 card at its current star contributes nothing there, because the inner loop
            // starts at 1 and stops before maxLevel.
            int maxLevel = star < cardInfo.Star ? DbcManager.GetCardMaxLevel(star).max_level : cardInfo.Level;
            for (int level = 1; level < maxLevel; ++level)
            {
                exp += DbcManager.GetCardLevelUp(star, level);
            }
        }
        return exp;
    }

    /// <summary>
    /// Each filled slot adds a flat card_material_base_exp, and the cards' summed exp is scaled
    /// once by card_material_exp_rate. For example, two materials with base 100 give 200 plus
    /// PercentValue of their combined exp.
    /// </summary>
    private int GetMaterialExp()
    {
        int baseExp = 0;
        int cardExp = 0;
        Config dbcConfig = DbcManager.GetConfig();
        for (int i = 0; i < MaterialSlotList.Length; i++)
        {
            CardInfo cardInfo = MaterialSlotList[i].CardInfo;
            if (cardInfo != null)
            {
                baseExp += dbcConfig.card_material_base_exp;
                cardExp += GetCardExp(cardInfo);
            }
        }
        return baseExp + common.Logic.PercentValue(cardExp, dbcConfig.card_material_exp_rate);
    }

    /// <summary>
    /// Cost is card_up_cost times the number of filled slots. PanelCardUpConsumeConfirm repeats
    /// this formula when checking gold.
    /// </summary>
    private int GetCardUpCost()
    {
        int materialCount = 0;
        for (int i = 0; i < MaterialSlotList.Length; i++)
        {
            if (MaterialSlotList[i].CardInfo != null)
            {
                ++materialCount;
            }
        }
        Config configDbc = DbcManager.GetConfig();
        return configDbc.card_up_cost * materialCount;
    }

    /// <summary>
    /// Returns the material ids in slot order, skipping empty slots; the result is an empty list
    /// rather than null when nothing is chosen.
    /// </summary>
    private List<int> GetMaterial()
    {
        List<int> result = new List<int>();
        for (int i = 0; i < MaterialSlotList.Length; i++)
        {
            CardInfo cardInfo = MaterialSlotList[i].CardInfo;
            if (cardInfo != null)
            {
                result.Add(cardInfo.Id);
            }
        }
        return result;
    }

    private bool IsMaterialExsit()
    {
        for (int i = 0; i < MaterialSlotList.Length; i++)
        {
            if (MaterialSlotList[i].CardInfo != null)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns true, meaning not usable, unless there are exactly star materials and each has that
    /// star. For a 3-star target, three 3-star materials pass; two materials, or a 2-star among
    /// them, fail.
    /// </summary>
    private bool IsEvolveMaterialStarError(int star, List<int> materialList)
    {
        if (star != materialList.Count)
        {
            return true;
        }
        for (int i = 0; i < materialList.Count; i++)
        {
            CardInfo cardInfo = Data.PlayerDataMgr.User.CardId2BagCardInfo[materialList[i]];
            if (star != cardInfo.Star)
            {
                return true;
            }

        }
        return false;
    }

    /// <summary>
    /// The old procedure's End runs before the new one's Start; passing null just ends the current
    /// one, as OnDestroyed does.
    /// </summary>
    public void SwitchProcedure(CardUpProcedure procedure)
    {
        if (mCurrentProcedure != null)
        {
            mCurrentProcedure.End();
        }

        mCurrentProcedure = procedure;

        if (mCurrentProcedure != null)
        {
            mCurrentProcedure.Start();
        }
    }

    #region Button

    private void OnBagSlotChanged(bool value, object data)
    {
        // Anything that is not a CardInfo is ignored, so toggling padding cells does nothing.
        CardInfo selectCardInfo = data as CardInfo;
        if (selectCardInfo == null)
        {
            return;
        }

        CardInfo headCardInfo = CardUpSlot.CardInfo;
        // The first checked card becomes the target. Later ones fill the first free material slot,
        // and are dropped without notice when every slot is full.
        if (value)
        {
            if (headCardInfo == null)
            {
                CardUpSlot.Refresh(selectCardInfo);
            }
            else if (selectCardInfo.Id != headCardInfo.Id)
            {
                int slotIndex = GetEmptyMaterialSlotIndex();
                if (slotIndex >= 0)
                {
                    MaterialSlotList[slotIndex].Refresh(selectCardInfo);
                }
            }
        }
        else
        {
            // Unchecking the target clears only the target slot; materials already chosen stay
            // where they are.
            if (headCardInfo != null && selectCardInfo.Id == headCardInfo.Id)
            {
                CardUpSlot.Refresh(null);
            }
            else
            {
                int slotIndex = GetMaterialIndex(selectCardInfo.Id);
                if (slotIndex >= 0)
                {
                    MaterialSlotList[slotIndex].Refresh(null);
                }
            }
        }

        RefreshCardUp();
    }

    private void OnCardUpSlotClick()
    {
        RefreshCardUp();
    }

    private void OnMaterialSlotClick()
    {
        RefreshCardUp();
    }

    private void OnEvolveGiftClick()
    {
        GameUI.Open(PanelId.card_evolve_reward_instruction);
    }

    /// <summary>
    /// Below max level this opens the level-up confirm; at max level it opens the spell-only popup.
    /// Both receive the same three arguments.
    /// </summary>
    private void OnCardUpClick()
    {
        CardInfo cardInfo = CardUpSlot.CardInfo;
        if (cardInfo == null)
        {
            return;
        }
        List<int> materialList = GetMaterial();
        if (materialList.Count == 0)
        {
            return;
        }
        CardMaxLevel dbcCardMaxLevel = DbcManager.GetCardMaxLevel(cardInfo.Star);
        if (cardInfo.Level < dbcCardMaxLevel.max_level)
        {
            GameUI.Open(PanelId.card_up_consume, this, cardInfo.Id, materialList);
        }
        else
        {
            GameUI.Open(PanelId.card_up_spell_only, this, cardInfo.Id, materialList);
        }
    }

    /// <summary>
    /// Handler for the greyed level-up button; it tells the player which of target or material is
    /// missing.
    /// </summary>
    private void OnCardUpLockedClick()
    {
        CardInfo cardInfo = CardUpSlot.CardInfo;
        if (cardInfo == null)
        {
            GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_please_select_card));
            return;
        }
        if (!IsMaterialExsit())
        {
            GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_please_select_material_card));
        }
    }

    /// <summary>
    /// Repeats every condition RefreshCardUp used to enable this button, and returns silently if
    /// any fails.
    /// </summary>
    private void OnEvolveClick()
    {
        CardInfo cardInfo = CardUpSlot.CardInfo;
        if (cardInfo == null)
        {
            return;
        }

        CardMaxLevel dbcCardMaxLevel = DbcManager.GetCardMaxLevel(cardInfo.Star);
        if (cardInfo.Level < dbcCardMaxLevel.max_level)
        {
            return;
        }

        Config dbcConfig = DbcManager.GetConfig();
        if (cardInfo.Star >= dbcConfig.card_max_star)
        {
            return;
        }

        List<int> materialList = GetMaterial();
        if (materialList.Count == 0)
        {
            return;
        }
        if (IsEvolveMaterialStarError(cardInfo.Star, materialList))
        {
            return;
        }

        GameUI.Open(PanelId.card_evolve_consume, this, cardInfo.Id, materialList);
    }

    /// <summary>
    /// Runs the same checks in the same order as OnEvolveClick, but shows an alert for the first
    /// one that fails; nothing happens if all pass.
    /// </summary>
    private void OnEvolveLockedClick()
    {
        CardInfo cardInfo = CardUpSlot.CardInfo;
        if (cardInfo == null)
        {
            GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_please_select_card));
            return;
        }

        CardMaxLevel dbcCardMaxLevel = DbcManager.GetCardMaxLevel(cardInfo.Star);
        if (cardInfo.Level < dbcCardMaxLevel.max_level)
        {
            GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_only_max_level_card_can_evolve));
            return;
        }

        Config dbcConfig = DbcManager.GetConfig();
        if (cardInfo.Star >= dbcConfig.card_max_star)
        {
            GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_max_star_card_cannot_evolve));
            return;
        }

        List<int> materialList = GetMaterial();
        if (materialList.Count == 0)
        {
            // The star is passed three times to fill the text's three format placeholders.
            GameUI.Open(PanelId.alert, string.Format(DbcManager.GetUIText(UIText.alert_card_evolve_material_count_error), cardInfo.Star, cardInfo.Star, cardInfo.Star));
            return;
        }
        if (IsEvolveMaterialStarError(cardInfo.Star, materialList))
        {
            GameUI.Open(PanelId.alert, string.Format(DbcManager.GetUIText(UIText.alert_card_evolve_material_star_error), cardInfo.Star, cardInfo.Star, cardInfo.Star));
            return;
        }
    }

    private void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }

    #endregion
}
