/*
 * Shows the spells of the card held in the sheet's data as a grid of toggle slots, adds a leader
 * spell slot when the card's config has one, and describes the selected spell in the text fields.
 * OnTableShow and OnTableDataChanged decide whether the remembered selection survives. CardUpdate
 * then builds the regular slots through SpellSlotUpdate, adds or refreshes the leader slot, and
 * fills the text through SpellUpdate. Slot toggles share one toggle group and report clicks to
 * OnSpellSlotChanged, which stores the new selection and redraws the text. The selection fields
 * are the state all of these share, and a spell id of 0 means nothing is selected yet.
 */
using System;
using System.Collections.Generic;
using pb;
using UnityEngine;
using UnityEngine.UI;
using commdef;
using garravex;

public class TablePlayerCardSpell :
PanelTable
{
    public GridLayoutGroup SpellSlotLayoutGroup;
    public UIToggleGroup SpellSlotToggleGroup;
    public Text SpellName;
    public Text SpellDesc;
    public Text SpellLevelActivated;
    public Text SpellLevelUnactivated;
    
    /// <summary>
    /// Created on first need and kept afterwards; later updates move it to the end of the grid and
    /// refresh it rather than rebuild it.
    /// </summary>
    private LeaderSpellSlot mLeaderSpellSlot;
    /// <summary>
    /// Pool of regular slot objects reused across updates; after each SpellSlotUpdate its length
    /// equals that call's regular plus placeholder slot count.
    /// </summary>
    private List<SpellSlot> mSpellSlotList = new List<SpellSlot>();
    /// <summary>
    /// Card last shown, compared on show so that reopening the same card keeps the selected spell.
    /// </summary>
    private pb.common.Card mLastCard;

    /// <summary>
    /// Current selection, shared by the update methods and the toggle handler; a spell id of 0
    /// means none, which lets CardUpdate pick a default.
    /// </summary>
    private bool mIsLeaderSpell;
    private int mSpellId;
    private int mSpellLevel;

    protected override void OnStart()
    {
    }
   
    protected override void OnTableShow()
    {
        pb.common.Card card = m_Sheet.data as pb.common.Card;
        // A different card invalidates the old selection, while the same card keeps it so the
        // previously chosen spell stays selected.
        if(card != mLastCard)
        {
            mLastCard = card;
            mSpellId = 0;
            mSpellLevel = 0;
        }
        CardUpdate(card);
    }

    protected override void OnTableDataChanged()
    {
        // Changed data always clears the selection, even for the same card, so CardUpdate picks
        // the default spell again.
        mLastCard = m_Sheet.data as pb.common.Card;
        mSpellId = 0;
        mSpellLevel = 0;
        CardUpdate(mLastCard);
    }

    private void CardUpdate(pb.common.Card card)
    {
        // Without a card nothing is redrawn and the previous slots stay as they are.
        if(null == card)
        {
            return;
        }
        
        List<SpellInfo> spellList = common.Logic.GetCardSpell(card.template_id, card.awakened, card.spells.spell_level_1, card.spells.spell_level_2, card.spells.spell_level_3);
        // With no selection the first regular spell becomes the default; if the list is empty, the
        // leader spell may be chosen further down.
        if(0 == mSpellId && spellList.Count > 0)
        {
            mIsLeaderSpell = false;
            mSpellId = spellList[0].Id;
            mSpellLevel = spellList[0].Level;
        }

        Card conf = DbcManager.GetCard(card.template_id);
        // Awakened cards read their leader spell id from the awakened half of the config, others
        // from the normal half.
        Card.Data conf_data = card.awakened ? conf.awakened_data : conf.normal_data;

        // Regular slots are laid out first so that the leader slot, added or moved after them,
        // lands in the last grid cell.
        SpellSlotUpdate(conf_data.leader_spell_id > 0, mSpellId, spellList);

        if(conf_data.leader_spell_id > 0)
        {
            if(null == mLeaderSpellSlot)
            {
                UnityEngine.Object prefab = ResourceManager.Load("Prefab/Common", "LeaderSpellSlot");
                GameObject spell_slot = UnityEngine.Object.Instantiate(prefab) as GameObject;
                spell_slot.transform.SetParent(SpellSlotLayoutGroup.transform);
                spell_slot.transform.localScale = Vector3.one;
                mLeaderSpellSlot = spell_slot.GetComponent<LeaderSpellSlot>();
                mLeaderSpellSlot.Refresh(conf_data.leader_spell_id);
                mLeaderSpellSlot.SlotToggle.group = SpellSlotToggleGroup;

                // Reached when no regular spell was selected above, for example when the spell
                // list is empty.
                if(0 == mSpellId)
                {
                    mIsLeaderSpell = true;
                    mSpellId = conf_data.leader_spell_id;
                    mLeaderSpellSlot.SlotToggle.isOn = true;
                }

                // The listener is attached only here at creation, so the reused slot in the else
                // branch is not subscribed again.
                mLeaderSpellSlot.SlotToggle.onValueChanged.AddListener(OnSpellSlotChanged);

        	    LayoutElement element = spell_slot.GetComponent<LayoutElement>();
                // Scales the prefab's content to fit one grid cell: with a 100x100 cell and a
                // preferred size of 200x200 the container scale becomes 0.5. The layout element is
                // then resized to the cell so the grid spaces it like any other slot. The scale
                // must be computed before the preferred size is overwritten.
                mLeaderSpellSlot.Container.transform.localScale = new Vector3(SpellSlotLayoutGroup.cellSize.x / element.preferredWidth, SpellSlotLayoutGroup.cellSize.y / element.preferredHeight);
                element.preferredWidth = SpellSlotLayoutGroup.cellSize.x;
                element.preferredHeight = SpellSlotLayoutGroup.cellSize.y;
            }
            else
            {
                // Moving it last keeps it after any regular slots this update's SpellSlotUpdate
                // just instantiated.
                mLeaderSpellSlot.transform.SetAsLastSibling();
                mLeaderSpellSlot.Refresh(conf_data.leader_spell_id);
                if(0 == mSpellId)
                {
                    mIsLeaderSpell = true;
                    mSpellId = conf_data.leader_spell_id;
                    mLeaderSpellSlot.SlotToggle.isOn = true;
                }
            }
        }
        else if(null != mLeaderSpellSlot)
        {
            // The leader slot is destroyed when the current card's config has no leader spell.
            UnityEngine.Object.Destroy(mLeaderSpellSlot.gameObject);
        }

        // The text panels are refreshed only when some spell is selected.
        if(mSpellId > 0)
        {
            SpellUpdate(card, mIsLeaderSpell, mSpellId, mSpellLevel);
        }
    }

    private void SpellSlotUpdate(bool hasLeaderSpell, int spellId, List<SpellInfo> spellList)
    {
        // Placeholders pad the regular slots so that, counting the leader slot as one more cell,
        // the grid ends on a full row. Example: constraintCount 4 and 2 spells give (2+1)%4 = 3,
        // so 1 placeholder is added, making 3 regular cells, and the leader slot fills the fourth.
        int placeholderCnt = 0;
        if(hasLeaderSpell)
        {
            int extraCnt = (spellList.Count + 1)% SpellSlotLayoutGroup.constraintCount;
            if(0 != extraCnt)
            {
                placeholderCnt = SpellSlotLayoutGroup.constraintCount - extraCnt;
            }
        }

        int slotCnt = placeholderCnt + spellList.Count;

        int curCnt = mSpellSlotList.Count;
        // Enough slots already exist: the first slotCnt are refreshed and the surplus destroyed.
        if(slotCnt <= curCnt)
        {
            for(int i = 0; i < mSpellSlotList.Count; ++i)
            {
                if(i < slotCnt)
                {
                    if(i < spellList.Count)
                    {
                        mSpellSlotList[i].Refresh(spellList[i].Id, spellList[i].Level);
                        // A slot is on only when it holds the selected id; a selection id of 0
                        // turns every slot off.
                        mSpellSlotList[i].SlotToggle.isOn = (0 != spellId && spellList[i].Id == spellId);
                    }
                    else
                    {
                        // Cells beyond the spell list are placeholders, refreshed with id 0 and
                        // kept off.
                        mSpellSlotList[i].Refresh(0);
                        mSpellSlotList[i].SlotToggle.isOn = false;
                    }
                }
                else
                {
                    UnityEngine.Object.Destroy(mSpellSlotList[i].gameObject);
                    mSpellSlotList.RemoveAt(i);
                    // Removing shifts the next slot into index i, so i is stepped back to visit
                    // it.
                    --i;
                }
            }
        }
        else
        {
            Vector3 scale = Vector3.one;
            UnityEngine.Object prefab = ResourceManager.Load("Prefab/Common", "SpellSlot");
            for(int i = 0; i < slotCnt; ++i)
            {
                // Existing slots are refreshed in place; only indexes from curCnt upward get new
                // objects.
                if(i < curCnt)
                {
                    if(i < spellList.Count)
                    {
                        mSpellSlotList[i].Refresh(spellList[i].Id, spellList[i].Level);
                        mSpellSlotList[i].SlotToggle.isOn = (0 != spellId && spellList[i].Id == spellId);
                    }
                    else
                    {
                        mSpellSlotList[i].Refresh(0);
                        mSpellSlotList[i].SlotToggle.isOn = false;
                    }
                }
                else
                {
                    GameObject spell_slot = UnityEngine.Object.Instantiate(prefab) as GameObject;
                    spell_slot.transform.SetParent(SpellSlotLayoutGroup.transform);
                    spell_slot.transform.localScale = scale;
                    SpellSlot script = spell_slot.GetComponent<SpellSlot>();
                    // New slots join the shared toggle group and get the click listener once, at
                    // creation.
                    script.SlotToggle.group = SpellSlotToggleGroup;
                    if(i < spellList.Count)
                    {
                        script.Refresh(spellList[i].Id, spellList[i].Level);
                        script.SlotToggle.isOn = (0 != spellId && spellList[i].Id == spellId);
                    }
                    else
                    {
                        script.Refresh(0);
                        script.SlotToggle.isOn = false;
                    }

                    script.SlotToggle.onValueChanged.AddListener(OnSpellSlotChanged);

        	        LayoutElement element = spell_slot.GetComponent<LayoutElement>();
                    // Same fit-to-cell scaling as the leader slot, computed before the preferred
                    // size is overwritten.
                    script.Container.transform.localScale = new Vector3(SpellSlotLayoutGroup.cellSize.x / element.preferredWidth, SpellSlotLayoutGroup.cellSize.y / element.preferredHeight);
                    element.preferredWidth = SpellSlotLayoutGroup.cellSize.x;
                    element.preferredHeight = SpellSlotLayoutGroup.cellSize.y;

                    mSpellSlotList.Add(script);
                }
            }
        }
    }

    private void SpellUpdate(pb.common.Card card, bool isLeaderSpell, int spellId, int spellLevel)
    {
        if(isLeaderSpell)
        {
            LeaderSpell conf = DbcManager.GetLeaderSpell(spellId);
            SpellName.text = DbcManager.GetUIText(UIText.text_leader_spell);
            Card cardConf = DbcManager.GetCard(card.template_id);
            // The leader description fills its format with the percentage at index born_star-1 of
            // the card config's born_star_param, so born_star must be at least 1.
            SpellDesc.text = string.Format(DbcManager.GetGlobalText((GLOBAL_TEXT)conf.desc_lang_id), common.Logic.Percent(conf.born_star_param[cardConf.born_star-1], "0.#"));        

            // Leader spells have no level lines, so both are hidden.
            SpellLevelActivated.gameObject.SetActive(false);
            SpellLevelUnactivated.gameObject.SetActive(false);
        }
        else
        {
            SpellName.text = common.Logic.GetSpellName(spellId);
            SpellDesc.text = common.Logic.GetSpellDesc(spellId, spellLevel);

            string activated;
            string unactivated;
            // Each level line is shown only when the logic returned non-empty text for it.
            common.Logic.GetSpellLevelupDesc(spellId, spellLevel, out activated, out unactivated);
            if(string.IsNullOrEmpty(activated))
            {
                SpellLevelActivated.gameObject.SetActive(false);
            }
            else
            {
                SpellLevelActivated.gameObject.SetActive(true);
                SpellLevelActivated.text = activated;
            }
            if(string.IsNullOrEmpty(unactivated))
            {
                SpellLevelUnactivated.gameObject.SetActive(false);
            }
            else
            {
                SpellLevelUnactivated.gameObject.SetActive(true);
                SpellLevelUnactivated.text = unactivated;
            }
        }
    }

    private void OnSpellSlotChanged(bool value, System.Object data)
    {
        // Toggles turning off are ignored; only the slot turning on updates the selection.
        if(value)
        {
            // Each slot passes its spell as a SpellIdInfo, which also says whether it is the
            // leader spell.
            SpellIdInfo spell = data as SpellIdInfo;
            // Storing the choice in the shared fields lets a later CardUpdate for the same card
            // keep it.
            mIsLeaderSpell = spell.IsLeaderSpell;
            mSpellId = spell.SpellId;
            mSpellLevel = spell.SpellLevel;
            
		    pb.common.Card card = m_Sheet.data as pb.common.Card;
		    this.SpellUpdate(card, mIsLeaderSpell, mSpellId, mSpellLevel);
        }
    }
}
