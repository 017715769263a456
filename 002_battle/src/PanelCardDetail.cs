/*
 * Shows one player's card in full: identity, energy cost, base and bonus attributes, engraved
 * runes, rune set and prefix set bonuses, and a spell grid. OnPreStart localizes labels and wires
 * the rune slot toggles, then calls OnOpen with three or four arguments. OnOpen stores the card in
 * mCard, which the later rune toggle and fusion clicks read. Spell slot objects and the leader
 * spell slot are created under the grid when needed and kept in fields. RefreshSpell reuses them,
 * creating only what is missing and destroying what is surplus.
 */
using commdef;
using common;
using garravex;
using pb;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelCardDetail : PanelPopupLarge
{
    public Text PlayerLevel;
    public Text PlayerName;

    [Space(10)]
    public CardSlot CardSlot;
    public Image CardSchoolIcon;
    public Text CardName;
    public CardStar Star;
    public Text CardLevel;

    [Space(10)]
    public GameObject EnergyContainer;
    public Text BattleCost;
    public Digital EnergyDigital;

    [Space(10)]
    public CardAttr HpAttr;
    public CardAttr AttackAttr;
    public CardAttr DefenseAttr;
    public CardAttr SpeedAttr;

    [Space(10)]
    public CardAttr CritRateAttr;
    public CardAttr CritDmgAttr;
    public CardAttr ResistanceAttr;
    public CardAttr AccuracyAttr;
    public CardAttr MagicFindAttr;

    [Space(10)]
    public Text RunePrefixSetEffectText;
    public Text[] ActivatedRunePrefixSetNames;
    public Text[] UnactivatedRunePrefixSetNames;
    public Text RuneSetEffectText;

    [Space(10)]
    public ActivatedRuneSetSlot[] ActivatedRuneSetList;
    public UIToggleGroup EngravedRuneSlotToggleGroup;
    public EngravedRuneSlot[] EngravedRuneSlotList;

    [Space(10)]
    public Tooltip SpellTooltip;
    public GridLayoutGroup SpellSlotLayoutGroup;

    [Space(10)]
    public ViewRuneDetail RuneDetail;

    [Space(10)]
	public Button FusionInfoBtn;
	public Text FusionInfoBtnName;
    public Button CloseBtn;

    /// <summary>
    /// Leader spell slot. It is instantiated into the spell grid the first time a card with a
    /// leader spell is shown, and refreshed in place after that.
    /// </summary>
    TooltipLeaderSpellSlot mLeaderSpellSlot;
    /// <summary>
    /// Spell slots now in the grid, including empty placeholder slots. SpellSlotUpdate grows or
    /// shrinks this list to the needed count, and list index i always shows spell i.
    /// </summary>
    List<TooltipSpellSlot> mSpellSlotList = new List<TooltipSpellSlot>();
    /// <summary>
    /// Card passed to OnOpen. The rune toggle handler and the fusion button read it after opening.
    /// </summary>
    CardInfo mCard;
    /// <summary>
    /// Rune slot whose detail is open, or RS_NONE after the detail is closed.
    /// RefreshEngravedRuneSlot turns on only the toggle whose SlotId matches it.
    /// </summary>
    RUNE_SLOT mSelectedRuneSlotId;

    protected override void OnPreStart()
    {
        RunePrefixSetEffectText.text = DbcManager.GetUIText(garravex.UIText.text_rune_prefix_effect);
        RuneSetEffectText.text = DbcManager.GetUIText(garravex.UIText.text_rune_set_effect);
		FusionInfoBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_fusion_info);

        // Must run before OnOpen, because RefreshEngravedRuneSlot looks up each slot's SlotId,
        // which is set here.
        BuildEngravedRuneSlots();

        // Four arguments include the showFusion flag. Three use the overload that hides the fusion
        // button. Any other count opens nothing.
        if (ArgsLength == 4)
        {
            InvokeArgs<string, int, CardInfo, bool>(OnOpen);
        }
        else if (ArgsLength == 3)
        {
            InvokeArgs<string, int, CardInfo>(OnOpen);
        }
    }

    protected override void OnStart()
    {
        BattleCost.text = DbcManager.GetUIText(garravex.UIText.text_battle_cost);
        RuneDetail.CloseBtn.onClick.AddListener(OnCloseEngravedRuneDetailClick);
		FusionInfoBtn.onClick.AddListener(OnFusionInfoClick);
        CloseBtn.onClick.AddListener(OnCloseClick);
    }

    private void OnOpen(string playerName, int playerLevel, CardInfo card)
    {
        OnOpen(playerName, playerLevel, card, false);
    }

    private void OnOpen(string playerName, int playerLevel, CardInfo card, bool showFusion)
    {
        mCard = card;
        PlayerLevel.text = "Lv." + playerLevel;
        PlayerName.text = playerName;

        // The template supplies the school icon, name and born star. The CardInfo instance
        // supplies level, star, awakening and attributes.
        Card cardTemplate = DbcManager.GetCard(mCard.TemplateId);
        CardSlot.Refresh(mCard.TemplateId);
        CardSchoolIcon.sprite = Logic.LoadSprite("Prefab/Icon/Common", "card_school_icon_" + (int)cardTemplate.school);
        CardLevel.text = "Lv." + mCard.Level;
        CardName.text = DbcManager.GetGlobalText(cardTemplate.name_lang_id);
        Star.Refresh(mCard.Star, mCard.Awakened);
        // Rainbow and demon cards hide the energy cost. Other cards show a cost looked up from the
        // template's born star, not the card's current star.
        if (Logic.IsRainbowOrDemonCard(mCard.TemplateId))
        {
            EnergyContainer.SetActive(false);
        }
        else
        {
            EnergyContainer.SetActive(true);
            int battleCost = DbcManager.GetCardEnergy(cardTemplate.born_star);
            EnergyDigital.Refresh("Prefab/Icon/Common", "card_level_digital", battleCost);
        }

        // The four fixed stats pass base and bonus values separately to CardAttr. The percent
        // stats below pass only their sum.
        HpAttr.Refresh(ATTR_TYPE.HP_FIXED, mCard.BaseAttr.Hp, mCard.ExtraAttr.Hp);
        AttackAttr.Refresh(ATTR_TYPE.ATTACK_FIXED, mCard.BaseAttr.Attack, mCard.ExtraAttr.Attack);
        DefenseAttr.Refresh(ATTR_TYPE.DEFENSE_FIXED, mCard.BaseAttr.Defense, mCard.ExtraAttr.Defense);
        SpeedAttr.Refresh(ATTR_TYPE.SPEED_FIXED, mCard.BaseAttr.Speed, mCard.ExtraAttr.Speed);

        CritRateAttr.Refresh(ATTR_TYPE.CRIT_RATE_PERCENT, mCard.BaseAttr.CritRate + mCard.ExtraAttr.CritRate);
        CritDmgAttr.Refresh(ATTR_TYPE.CRIT_DAMAGE_PERCENT, mCard.BaseAttr.CritDamage + mCard.ExtraAttr.CritDamage);
        ResistanceAttr.Refresh(ATTR_TYPE.RESISTANCE_PERCENT, mCard.BaseAttr.Resistance + mCard.ExtraAttr.Resistance);
        AccuracyAttr.Refresh(ATTR_TYPE.ACCURATE_PERCENT, mCard.BaseAttr.Accuracy + mCard.ExtraAttr.Accuracy);
		MagicFindAttr.Refresh(ATTR_TYPE.MAGIC_FIND_PERCENT, card.BaseAttr.MagicFindRate + card.ExtraAttr.MagicFindRate);

        // The engraved slots use mSelectedRuneSlotId to restore which toggle is on. All four
        // refreshes read the same card's rune dictionary.
        RefreshEngravedRuneSlot(mCard);
        RefreshActivatedRuneSet(mCard);
        RefreshActivatedRunePrefixSet(mCard);
        RefreshSpell(mCard);
		FusionInfoBtn.gameObject.SetActive(showFusion);
    }

    private void BuildEngravedRuneSlots()
    {
        // Gives the list entries slot ids from RS_1 up to the enum value 6, in order, and
        // subscribes each toggle. If the list is too short, it logs an error and the remaining ids
        // are never assigned.
        int index = 0;
        for (RUNE_SLOT slot = RUNE_SLOT.RS_1; (int)slot <= 6; ++slot, ++index)
        {
            if (index >= EngravedRuneSlotList.Length)
            {
                Debugger.LogError("PanelCardDetail，已镶嵌的符文格子长度不足：" + EngravedRuneSlotList.Length);
                break;
            }

            EngravedRuneSlotList[index].SlotId = slot;
            EngravedRuneSlotList[index].SlotToggle.onValueChanged.AddListener(OnEngravedRuneSlotChanged);
        }
    }

    private void RefreshEngravedRuneSlot(CardInfo card)
    {
        for (int i = 0; i < EngravedRuneSlotList.Length; ++i)
        {
            RuneInfo info;
            // A slot holding a rune shows that rune's type and quality, and its toggle is switched
            // on when the slot matches the selected one. An empty slot shows RUNE_NONE and its
            // toggle is left as it is.
            if (card.RuneSlotId2RuneInfo.TryGetValue(EngravedRuneSlotList[i].SlotId, out info))
            {
                EngravedRuneSlotList[i].Refresh(info.Data.Type, info.Data.Quality);
                EngravedRuneSlotList[i].SlotToggle.isOn = (mSelectedRuneSlotId == EngravedRuneSlotList[i].SlotId);
            }
            else
            {
                EngravedRuneSlotList[i].Refresh(RUNE_TYPE.RUNE_NONE, RUNE_QUALITY.GENERAL);
            }
        }
    }

    private void RefreshActivatedRuneSet(CardInfo card)
    {
        List<RUNE_TYPE> activatedRuneTypeList = Logic.GetActivatedRuneType(card.RuneSlotId2RuneInfo);
        for (int i = 0; i < ActivatedRuneSetList.Length; ++i)
        {
            // Fills the set slots from the front with the activated rune types, and the spare
            // slots show RUNE_NONE. For example, two activated types and three slots show type0,
            // type1, none. Types beyond the slot count are not shown.
            ActivatedRuneSetList[i].Refresh(i < activatedRuneTypeList.Count ? activatedRuneTypeList[i] : RUNE_TYPE.RUNE_NONE);
        }
    }

    private void RefreshActivatedRunePrefixSet(CardInfo card)
    {
        List<ActivatedRunePrefixInfo> activatedRunePrefixInfoList = Logic.GetActivatedRunePrefixInfo(card.RuneSlotId2RuneInfo);
        // Each prefix set goes into the activated or the unactivated text list. Each list fills
        // from the front with the localized name plus "(count/max)", for example "(2/4)" when 2 of
        // 4 are present.
        int activatedIndex = 0;
        int unactivatedIndex = 0;
        for (int i = 0; i < activatedRunePrefixInfoList.Count; ++i)
        {
            RunePrefix runePrefix = DbcManager.GetRunePrefix(activatedRunePrefixInfoList[i].PrefixType);
            if (activatedRunePrefixInfoList[i].IsActivated)
            {
                ActivatedRunePrefixSetNames[activatedIndex].gameObject.SetActive(true);
                ActivatedRunePrefixSetNames[activatedIndex].text = DbcManager.GetGlobalText(runePrefix.name_lang_id) + string.Format("({0}/{1})", activatedRunePrefixInfoList[i].Count, activatedRunePrefixInfoList[i].MaxCount);
                ++activatedIndex;
            }
            else
            {
                UnactivatedRunePrefixSetNames[unactivatedIndex].gameObject.SetActive(true);
                UnactivatedRunePrefixSetNames[unactivatedIndex].text = DbcManager.GetGlobalText(runePrefix.name_lang_id) + string.Format("({0}/{1})", activatedRunePrefixInfoList[i].Count, activatedRunePrefixInfoList[i].MaxCount);
                ++unactivatedIndex;
            }
        }

        // Hides entries that an earlier card with more prefix sets left showing. The same is done
        // for the unactivated list below.
        for (int i = activatedIndex; i < ActivatedRunePrefixSetNames.Length; ++i)
        {
            ActivatedRunePrefixSetNames[i].gameObject.SetActive(false);
        }

        for (int i = unactivatedIndex; i < UnactivatedRunePrefixSetNames.Length; ++i)
        {
            UnactivatedRunePrefixSetNames[i].gameObject.SetActive(false);
        }
    }

    private void RefreshSpell(CardInfo card)
    {
        List<SpellInfo> spellList = Logic.GetCardSpell(card.TemplateId, card.Awakened, card.Spell1Level, card.Spell2Level, card.Spell3Level);
        Card cardTemplate = DbcManager.GetCard(card.TemplateId);
        // Awakened cards take their leader spell from the awakened data, and other cards from the
        // normal data.
        Card.Data cardData = card.Awakened ? cardTemplate.awakened_data : cardTemplate.normal_data;

        // The grid is sized first, counting the leader slot, so placeholders can keep the rows
        // full.
        SpellSlotUpdate(cardData.leader_spell_id > 0, spellList);

        if (cardData.leader_spell_id > 0)
        {
            if (null == mLeaderSpellSlot)
            {
                Object prefab = ResourceManager.Load("Prefab/Common", "TooltipLeaderSpellSlot");
                GameObject obj = Instantiate(prefab) as GameObject;
                obj.transform.SetParent(SpellSlotLayoutGroup.transform);
                obj.transform.localScale = Vector3.one;
                mLeaderSpellSlot = obj.GetComponent<TooltipLeaderSpellSlot>();
                mLeaderSpellSlot.Refresh(cardData.leader_spell_id, cardTemplate.born_star);
                mLeaderSpellSlot.SpellTooltip = SpellTooltip;
                LayoutElement layout = obj.GetComponent<LayoutElement>();
                // Scales the slot's content by cell size divided by the prefab's preferred size,
                // then sets the preferred size to the cell size, so the content fits one grid
                // cell. For example, preferred width 200 and cell width 100 give an x scale of
                // 0.5.
                mLeaderSpellSlot.Container.transform.localScale = new Vector3(SpellSlotLayoutGroup.cellSize.x / layout.preferredWidth, SpellSlotLayoutGroup.cellSize.y / layout.preferredHeight);
                layout.preferredWidth = SpellSlotLayoutGroup.cellSize.x;
                layout.preferredHeight = SpellSlotLayoutGroup.cellSize.y;
            }
            else
            {
                mLeaderSpellSlot.Refresh(cardData.leader_spell_id, cardTemplate.born_star);
            }
        }
        else if (null != mLeaderSpellSlot)
        {
            // A card without a leader spell removes the leader slot left from an earlier refresh.
            Destroy(mLeaderSpellSlot.gameObject);
        }
    }

    private void SpellSlotUpdate(bool hasLeaderSpell, List<SpellInfo> spellList)
    {
        //保证技能栏展示要整齐
        int placeholderCellCount = 0;
        // Placeholders are added only when there is a leader spell: the leader cell plus the
        // spells are padded up to a multiple of constraintCount. For example, 4 spells with
        // constraintCount 3 give 5 cells, mod 2, so 1 placeholder. That makes needSlotCount 5, and
        // the grid holds 6 cells in 2 full rows.
        if (hasLeaderSpell)
        {
            int realCellCount = spellList.Count + 1;   //队长技使用1个格子
            int mod = realCellCount % SpellSlotLayoutGroup.constraintCount;
            if (mod != 0)
            {
                placeholderCellCount = SpellSlotLayoutGroup.constraintCount - mod;
            }
        }

        int needSlotCount = placeholderCellCount + spellList.Count;
        int uiSlotCount = mSpellSlotList.Count;

        // Enough slots already exist. The needed ones are refreshed, placeholders get spell id and
        // level 0, and the rest are destroyed.
        if (needSlotCount <= uiSlotCount)
        {
            for (int i = 0; i < mSpellSlotList.Count; ++i)
            {
                if (i < needSlotCount)
                {
                    if (i < spellList.Count)
                    {
                        mSpellSlotList[i].Refresh(spellList[i].Id, spellList[i].Level);
                    }
                    else
                    {
                        mSpellSlotList[i].Refresh(0, 0);
                    }
                }
                else
                {
                    // RemoveAt shifts later items down, so i is decremented to visit the same
                    // index again. The loop bound rereads Count on each pass.
                    Destroy(mSpellSlotList[i].gameObject);
                    mSpellSlotList.RemoveAt(i);
                    --i;
                }
            }
        }
        else
        {
            // Too few slots exist. The existing ones are refreshed and the missing ones are
            // instantiated, scaled to the grid cell in the same way as the leader slot.
            Vector3 localScale = Vector3.one;
            Object prefab = ResourceManager.Load("Prefab/Common", "TooltipSpellSlot");

            //填充到刚好占满整行的格子数量
            for (int i = 0; i < needSlotCount; ++i)
            {
                if (i < uiSlotCount)
                {
                    if (i < spellList.Count)
                    {
                        mSpellSlotList[i].Refresh(spellList[i].Id, spellList[i].Level);
                    }
                    else
                    {
                        mSpellSlotList[i].Refresh(0, 0);
                    }
                }
                else
                {
                    GameObject obj = Instantiate(prefab) as GameObject;
                    obj.transform.SetParent(SpellSlotLayoutGroup.transform);
                    obj.transform.localScale = localScale;
                    TooltipSpellSlot slot = obj.GetComponent<TooltipSpellSlot>();
                    if (i < spellList.Count)
                    {
                        slot.Refresh(spellList[i].Id, spellList[i].Level);
                    }
                    else
                    {
                        slot.Refresh(0, 0);
                    }
                    slot.SpellTooltip = SpellTooltip;
                    LayoutElement layout = obj.GetComponent<LayoutElement>();
                    slot.Container.transform.localScale = new Vector3(SpellSlotLayoutGroup.cellSize.x / layout.preferredWidth, SpellSlotLayoutGroup.cellSize.y / layout.preferredHeight);
                    layout.preferredWidth = SpellSlotLayoutGroup.cellSize.x;
                    layout.preferredHeight = SpellSlotLayoutGroup.cellSize.y;
                    // Appending keeps list index equal to spell index on the next update.
                    mSpellSlotList.Add(slot);
                }
            }
        }
    }

    private void OnEngravedRuneSlotChanged(bool value, object data)
    {
        // Only a toggle being turned on does anything here. Its data is cast to the slot's
        // RUNE_SLOT, and the rune detail opens with that slot's rune from mCard.
        if (value)
        {
            mSelectedRuneSlotId = (RUNE_SLOT)data;
            RuneDetail.gameObject.SetActive(true);
            RuneDetail.Refresh(mCard.RuneSlotId2RuneInfo[mSelectedRuneSlotId]);
        }
    }

    private void OnCloseEngravedRuneDetailClick()
    {
        RuneDetail.gameObject.SetActive(false);
        mSelectedRuneSlotId = RUNE_SLOT.RS_NONE;
        // The selection is cleared first and every toggle is then switched off, so a later
        // RefreshEngravedRuneSlot does not turn one back on.
        EngravedRuneSlotToggleGroup.SetAllTogglesOff();
    }
	
	private void OnFusionInfoClick()
	{
		// Opens the fusion instruction panel for the template of the card being shown.
		GameUI.Open(PanelId.card_fusion_instruction, mCard.TemplateId);
	}

    private void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
