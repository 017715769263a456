/*
 * Fills a card's spell tab with a grid of toggle slots for the card's spells and a detail area for
 * the selected spell. When the card's current form has a leader spell, the grid gets one extra
 * leader slot. OnTableShow and OnTableDataChanged pass the sheet's CardInfo to CardUpdate, which
 * picks a default selection, rebuilds the grid through SpellSlotUpdate, creates or destroys the
 * leader slot and shows the selection with SpellUpdate. All slot toggles share one group and
 * report to OnSpellSlotChanged, which stores the picked spell and redraws the detail. Slot objects
 * are reused across cards; only surplus ones are destroyed.
 */
using garravex;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TableCardSpell : PanelTable
{
    public GridLayoutGroup SpellSlotLayoutGroup;
    public UIToggleGroup SpellSlotToggleGroup;
    public Text SpellName;
    public Text SpellDesc;

    public Text SpellLevelActivated;

    public Text SpellLevelUnactivated;

    /// <summary>
    /// Created the first time a card with a leader spell is shown.
    /// </summary>
    private LeaderSpellSlot mLeaderSpellSlot;
    /// <summary>
    /// Regular spell slots followed by padding slots, in grid order.
    /// </summary>
    private List<SpellSlot> mSpellSlotList = new List<SpellSlot>();

    /// <summary>
    /// Last card shown; it lets the tab keep the selected spell when it is shown again for the same
    /// card.
    /// </summary>
    private CardInfo mLastCardInfo;
    private bool mIsLeaderSpell = false;
    /// <summary>
    /// Selected spell; 0 means none yet, which makes CardUpdate choose a default.
    /// </summary>
    private int mSpellId = 0;
    private int mSpellLevel = 0;

    protected override void OnStart()
    {
    }

    protected override void OnTableShow()
    {
        var cardInfo = m_Sheet.data as CardInfo;
        if (null != cardInfo)
        {
            // A different card id clears the selection; the same id keeps the spell picked last
            // time.
            if (null == mLastCardInfo || cardInfo.Id != mLastCardInfo.Id)
            {
                mLastCardInfo = cardInfo;
                mSpellId = 0;
                mSpellLevel = 0;
            }

            CardUpdate(cardInfo);
        }
    }

    /// <summary>
    /// A data change always clears the selection, even when the card is the same.
    /// </summary>
    protected override void OnTableDataChanged()
    {
        mLastCardInfo = m_Sheet.data as CardInfo;
        mSpellId = 0;
        mSpellLevel = 0;
        if (null != mLastCardInfo)
        {
            CardUpdate(mLastCardInfo);
        }
    }

    void CardUpdate(CardInfo cardInfo)
    {
        var spellList = common.Logic.GetCardSpell(cardInfo.TemplateId, cardInfo.Awakened, cardInfo.Spell1Level, cardInfo.Spell2Level, cardInfo.Spell3Level);
        // The default selection is the first regular spell; only a card with no regular spells
        // gets the leader spell selected in the block below.
        if (0 == mSpellId && 0 < spellList.Count)
        {
            mIsLeaderSpell = false;
            mSpellId = spellList[0].Id;
            mSpellLevel = spellList[0].Level;
        }

        var cardData = DbcManager.GetCard(cardInfo.TemplateId);
        // Awakened cards read the awakened form's data, so whether a leader spell exists can
        // differ between the two forms of one template.
        var data = cardInfo.Awakened ? cardData.awakened_data : cardData.normal_data;

        // The grid slots are laid out before the leader slot, so a newly created leader slot is
        // parented after them.
        SpellSlotUpdate((0 < data.leader_spell_id), mSpellId, spellList);

        if (0 < data.leader_spell_id)
        {
            if (null == mLeaderSpellSlot)
            {
                var leaderSpellPrefab = ResourceManager.Load("Prefab/Common", "LeaderSpellSlot");
                var leaderSpellGameObject = Instantiate(leaderSpellPrefab) as GameObject;
                leaderSpellGameObject.transform.SetParent(SpellSlotLayoutGroup.transform);
                leaderSpellGameObject.transform.localScale = Vector3.one;
                mLeaderSpellSlot = leaderSpellGameObject.GetComponent<LeaderSpellSlot>();
                mLeaderSpellSlot.Refresh(data.leader_spell_id);
                mLeaderSpellSlot.SlotToggle.group = SpellSlotToggleGroup;
                if (0 == mSpellId)
                {
                    mIsLeaderSpell = true;
                    mSpellId = data.leader_spell_id;
                    mLeaderSpellSlot.SlotToggle.isOn = true;
                }

                mLeaderSpellSlot.SlotToggle.onValueChanged.AddListener(OnSpellSlotChanged);

                var mLeaderSpellSlotSelfLayoutElement = leaderSpellGameObject.GetComponent<LayoutElement>();
                // Shrinks the slot's content to fit a grid cell, then makes the layout element
                // report the cell size. Example: a preferred width of 120 and a cell width of 90
                // give an x scale of 0.75. This runs only when the slot is created; run again, it
                // would read the reset size and scale by 1.
                mLeaderSpellSlot.Container.transform.localScale = new Vector3(SpellSlotLayoutGroup.cellSize.x / mLeaderSpellSlotSelfLayoutElement.preferredWidth, SpellSlotLayoutGroup.cellSize.y / mLeaderSpellSlotSelfLayoutElement.preferredHeight);
                mLeaderSpellSlotSelfLayoutElement.preferredWidth = SpellSlotLayoutGroup.cellSize.x;
                mLeaderSpellSlotSelfLayoutElement.preferredHeight = SpellSlotLayoutGroup.cellSize.y;
            }
            else
            {
                // An existing leader slot is only refreshed; its listener and scale were set when
                // it was built.
                mLeaderSpellSlot.Refresh(data.leader_spell_id);
                if (0 == mSpellId)
                {
                    mIsLeaderSpell = true;
                    mSpellId = data.leader_spell_id;
                    mLeaderSpellSlot.SlotToggle.isOn = true;
                }
            }
        }
        else
        {
            if (null != mLeaderSpellSlot)
            {
                // The reference is not set to null here. Unity's overloaded null check treats the
                // destroyed object as null, so a later card with a leader spell builds a new slot.
                Destroy(mLeaderSpellSlot.gameObject);
            }
        }

        // With no spells and no leader spell, mSpellId stays 0 and the detail texts keep their
        // previous content.
        if (0 < mSpellId)
        {
            SpellUpdate(cardInfo, mIsLeaderSpell, mSpellId, mSpellLevel);
        }
    }

    /// <summary>
    /// Makes mSpellSlotList hold exactly needSlotCount slots: one per regular spell, then empty
    /// padding slots refreshed with 0, 0. Existing slots are reused first, surplus ones are
    /// destroyed and missing ones are instantiated. A slot's toggle is on only when spellId is
    /// non-zero and equals that slot's spell id.
    /// </summary>
    void SpellSlotUpdate(bool hasLeaderSpell, int spellId, List<SpellInfo> spellList)
    {
        int emptySlotCount = 0;
        if (hasLeaderSpell)
        {
            // Padding is added only when there is a leader spell, so the regular slots plus the
            // leader slot fill whole groups of constraintCount. Example: 4 spells with
            // constraintCount 4 give 5 % 4 = 1, so 3 padding slots, 7 grid slots and 8 cells with
            // the leader. With 3 spells the remainder is 0 and no padding is added.
            var mod = (spellList.Count + 1) % SpellSlotLayoutGroup.constraintCount;
            if (0 != mod)
            {
                emptySlotCount = SpellSlotLayoutGroup.constraintCount - mod;
            }
        }

        var needSlotCount = emptySlotCount + spellList.Count;
        var currentCount = mSpellSlotList.Count;
        if (needSlotCount <= currentCount)
        {
            for (int i = 0; i < mSpellSlotList.Count; i++)
            {
                if (i < needSlotCount)
                {
                    if (i < spellList.Count)
                    {
                        mSpellSlotList[i].Refresh(spellList[i].Id, spellList[i].Level);
                        mSpellSlotList[i].SlotToggle.isOn = (0 != spellId && spellList[i].Id == spellId);
                    }
                    else
                    {
                        mSpellSlotList[i].Refresh(0, 0);
                        mSpellSlotList[i].SlotToggle.isOn = false;
                    }
                }
                else
                {
                    Destroy(mSpellSlotList[i].gameObject);
                    // The slot is removed from the list during the loop, so i steps back to avoid
                    // skipping the next entry.
                    mSpellSlotList.RemoveAt(i);
                    i--;
                }
            }
        }
        else
        {
            var scale = Vector3.one;

            var spellSlotPrefab = ResourceManager.Load("Prefab/Common", "SpellSlot");
            for (int i = 0; i < needSlotCount; i++)
            {
                if (i < currentCount)
                {
                    if (i < spellList.Count)
                    {
                        mSpellSlotList[i].Refresh(spellList[i].Id, spellList[i].Level);
                        mSpellSlotList[i].SlotToggle.isOn = (0 != spellId && spellList[i].Id == spellId);
                    }
                    else
                    {
                        mSpellSlotList[i].Refresh(0, 0);
                        mSpellSlotList[i].SlotToggle.isOn = false;
                    }
                }
                else
                {
                    var spellSlotGameObject = Instantiate(spellSlotPrefab) as GameObject;
                    spellSlotGameObject.transform.SetParent(SpellSlotLayoutGroup.transform);
                    if (null != mLeaderSpellSlot)
                    {
                        // Keeps the leader slot as the last child, so new spell and padding slots
                        // stay ahead of it.
                        mLeaderSpellSlot.transform.SetAsLastSibling();
                    }
                    spellSlotGameObject.transform.localScale = scale;

                    var spellSlot = spellSlotGameObject.GetComponent<SpellSlot>();
                    spellSlot.SlotToggle.group = SpellSlotToggleGroup;
                    if (i < spellList.Count)
                    {
                        spellSlot.Refresh(spellList[i].Id, spellList[i].Level);
                        spellSlot.SlotToggle.isOn = (0 != spellId && spellList[i].Id == spellId);
                    }
                    else
                    {
                        spellSlot.Refresh(0, 0);
                        spellSlot.SlotToggle.isOn = false;
                    }
                    // The listener is added only to new slots; reused slots already have it.
                    spellSlot.SlotToggle.onValueChanged.AddListener(OnSpellSlotChanged);

                    var selfLayoutElement = spellSlotGameObject.GetComponent<LayoutElement>();
                    spellSlot.Container.transform.localScale = new Vector3(SpellSlotLayoutGroup.cellSize.x / selfLayoutElement.preferredWidth, SpellSlotLayoutGroup.cellSize.y / selfLayoutElement.preferredHeight);
                    selfLayoutElement.preferredWidth = SpellSlotLayoutGroup.cellSize.x;
                    selfLayoutElement.preferredHeight = SpellSlotLayoutGroup.cellSize.y;

                    mSpellSlotList.Add(spellSlot);
                }
            }
        }
    }

    void SpellUpdate(CardInfo card, bool isLeaderSpell, int spellId, int spellLevel)
    {
        if (isLeaderSpell)
        {
            var leaderSpellData = DbcManager.GetLeaderSpell(spellId);
            SpellName.text = DbcManager.GetUIText(garravex.UIText.text_leader_spell);
            var cardData = DbcManager.GetCard(card.TemplateId);
            // born_star_param is indexed by born star minus one, so born star 3 reads element 2.
            // That value is turned into a percent formatted as "0.#" and placed into the
            // description. Leader spells show no level texts.
            SpellDesc.text = string.Format(DbcManager.GetGlobalText(leaderSpellData.desc_lang_id), common.Logic.Percent(leaderSpellData.born_star_param[cardData.born_star - 1], "0.#"));
            SpellLevelActivated.gameObject.SetActive(false);
            SpellLevelUnactivated.gameObject.SetActive(false);
        }
        else
        {
            SpellName.text = common.Logic.GetSpellName(spellId);
            SpellDesc.text = common.Logic.GetSpellDesc(spellId, spellLevel);
            string textLevelActivated;
            string textLevelUnactivated;
            // Either level text may come back null or empty, and its line is then hidden.
            common.Logic.GetSpellLevelupDesc(spellId, spellLevel, out textLevelActivated, out textLevelUnactivated);
            if (string.IsNullOrEmpty(textLevelActivated))
            {
                SpellLevelActivated.gameObject.SetActive(false);
            }
            else
            {
                SpellLevelActivated.gameObject.SetActive(true);
                SpellLevelActivated.text = textLevelActivated;
            }
            if (string.IsNullOrEmpty(textLevelUnactivated))
            {
                SpellLevelUnactivated.gameObject.SetActive(false);
            }
            else
            {
                SpellLevelUnactivated.gameObject.SetActive(true);
                SpellLevelUnactivated.text = textLevelUnactivated;
            }
        }
    }

    /// <summary>
    /// Only the toggle being switched on acts; the one the group switches off is ignored. The
    /// slot's data is read as SpellIdInfo and the selection is copied from it; the detail is drawn
    /// for the sheet's current card.
    /// </summary>
    void OnSpellSlotChanged(bool value, object data)
    {
        if (value)
        {
            var id = data as SpellIdInfo;
            mIsLeaderSpell = id.IsLeaderSpell;
            mSpellId = id.SpellId;
            mSpellLevel = id.SpellLevel;

            var cardInfo = m_Sheet.data as CardInfo;
            if (null != cardInfo)
            {
                SpellUpdate(cardInfo, mIsLeaderSpell, mSpellId, mSpellLevel);
            }
        }
    }
}
