/*
 * Detail view of one unit card. Refresh draws the card, boss mark, school icon, name, stars and
 * optional energy cost. It then rebuilds the grid of spell slot toggles and an optional leader
 * spell slot, and fills the spell name and description for the selected spell. Ordinary slots are
 * pooled in mSpellSlotList and reused across calls, growing or shrinking as needed. Each toggle
 * reports to OnSpellSlotChanged, which redraws the texts from the SpellIdInfo that comes with the
 * change. The first listed spell is selected by default, or the leader spell if the list is empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using garravex;

public class MonsterDetail : MonoBehaviour
{
    public RectTransform Container;
    [Space]
    public CardSlot CardSlot;
    public Image BossMark;
    public Image CardSchoolIcon;
    public Text CardName;
    public CardStar Star;
    [Space]
    public GameObject EnergyContainer;
    public Text BattleCost;
    public Digital EnergyDigital;
    [Space]
    public GridLayoutGroup SpellSlotLayoutGroup;
    public UIToggleGroup SpellSlotToggleGroup;
    [Space]
    public Text SpellName;
    public Text SpellDesc;

    /// <summary>
    /// Created from a prefab on first need and then refreshed in place; its object is destroyed
    /// when a unit without a leader spell is shown.
    /// </summary>
    LeaderSpellSlot mLeaderSpellSlot = null;
    /// <summary>
    /// Kept for SpellUpdate, which needs the card's born star to pick the leader spell parameter.
    /// </summary>
    int mTemplateId;
    /// <summary>
    /// Pooled ordinary spell slots in grid order, possibly followed by blank padding slots.
    /// </summary>
    List<SpellSlot> mSpellSlotList = new List<SpellSlot>();

    public void Refresh(UnitShowType showType, int templateId, int star, bool awakened, int level, int leaderSpellId, List<SpellInfo> spellList, bool canShowCost = false)
    {
        mTemplateId = templateId;
        CardSlot.Refresh(mTemplateId, star, awakened, level, false);
        BossMark.gameObject.SetActive(showType == UnitShowType.big_boss ||
            UnitShowType.small_boss == showType);

        Card card = DbcManager.GetCard(mTemplateId);
        // Cards of the alone school show no school icon; for other schools the icon name ends in
        // the school's numeric value.
        if (card.school == commdef.SCHOOL.SCH_ALONE)
        {
            CardSchoolIcon.gameObject.SetActive(false);
        }
        else
        {
            CardSchoolIcon.gameObject.SetActive(true);
            CardSchoolIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "card_school_icon_" + (int)card.school);
        }
        CardName.text = DbcManager.GetGlobalText(card.name_lang_id);
        Star.Refresh(star, awakened);

        // The cost shows only when the caller asks for it and the card is not a rainbow or demon
        // card; the energy comes from the card's born star, not its current star.
        if (canShowCost && !common.Logic.IsRainbowOrDemonCard(templateId))
        {
            EnergyContainer.SetActive(true);
            int cardEnergy = DbcManager.GetCardEnergy(card.born_star);
            EnergyDigital.Refresh("Prefab/Icon/Common", "card_level_digital", cardEnergy);
        }
        else
        {
            EnergyContainer.SetActive(false);
        }

        // The first spell in the list is the default selection and its level feeds the
        // description; an empty list leaves the id at zero.
        bool changedConsoleSpell = false;
        int consoleSpellId = 0;
        int consoleSpellLevel = 0;
        if (spellList.Count > 0)
        {
            consoleSpellId = spellList[0].Id;
            consoleSpellLevel = spellList[0].Level;
        }

        // Ordinary slots are rebuilt first, so on first creation the leader slot is parented after
        // them and their padding and comes after them in grid order.
        SpellSlotUpdate(leaderSpellId > 0, consoleSpellId, spellList);
        if (leaderSpellId > 0)
        {
            if (null == mLeaderSpellSlot)
            {
                // The prefab is instantiated under the grid, joined to the shared toggle group and
                // scaled to the grid cell.
                Object asset = ResourceManager.Load("Prefab/Common", "LeaderSpellSlot");
                GameObject spellSlotInst = Instantiate(asset) as GameObject;
                spellSlotInst.transform.SetParent(SpellSlotLayoutGroup.transform);
                spellSlotInst.transform.localScale = Vector3.one;
                mLeaderSpellSlot = spellSlotInst.GetComponent<LeaderSpellSlot>();
                mLeaderSpellSlot.Refresh(leaderSpellId);
                mLeaderSpellSlot.SlotToggle.group = SpellSlotToggleGroup;
                // With no ordinary spell, the leader slot becomes the selected one and the
                // description shows the leader spell.
                if (consoleSpellId == 0)
                {
                    changedConsoleSpell = true;
                    consoleSpellId = leaderSpellId;
                    mLeaderSpellSlot.SlotToggle.isOn = true;
                }
                mLeaderSpellSlot.SlotToggle.onValueChanged.AddListener(OnSpellSlotChanged);

                LayoutElement le = spellSlotInst.GetComponent<LayoutElement>();
                // The inner container is scaled by cell size over the prefab's preferred size,
                // then the preferred size is set to the cell; for example, a cell of 80 and a
                // preferred width of 100 give a scale of 0.8.
                mLeaderSpellSlot.Container.transform.localScale = new Vector3(SpellSlotLayoutGroup.cellSize.x / le.preferredWidth, SpellSlotLayoutGroup.cellSize.y / le.preferredHeight);
                le.preferredWidth = SpellSlotLayoutGroup.cellSize.x;
                le.preferredHeight = SpellSlotLayoutGroup.cellSize.y;
            }
            else
            {
                mLeaderSpellSlot.Refresh(leaderSpellId);
                if (consoleSpellId == 0)
                {
                    changedConsoleSpell = true;
                    consoleSpellId = leaderSpellId;
                    mLeaderSpellSlot.SlotToggle.isOn = true;
                }
            }
        }
        else if (null != mLeaderSpellSlot)
        {
            Destroy(mLeaderSpellSlot.gameObject);
        }

        // With neither an ordinary nor a leader spell, the spell texts are not touched and keep
        // whatever they showed before.
        if (consoleSpellId > 0)
        {
            SpellUpdate(changedConsoleSpell, consoleSpellId, consoleSpellLevel);
        }
    }

    /// <summary>
    /// Brings the pooled slot count to the list size plus padding, refreshes each slot, and turns
    /// on the ones whose id equals spellId. With a leader spell, blank slots pad the list so that
    /// the list plus the leader fills whole groups of the grid's constraint count. For example, 5
    /// spells with a constraint of 4 give (5+1)%4 = 2, so 2 blank slots and 7 ordinary slots, and
    /// the leader slot is the eighth.
    /// </summary>
    void SpellSlotUpdate(bool hasLeaderSpell, int spellId, List<SpellInfo> spellList)
    {
        int adjustIndex = 0;
        if (hasLeaderSpell)
        {
            int mod = (spellList.Count + 1) % SpellSlotLayoutGroup.constraintCount;
            if (mod != 0)
            {
                adjustIndex = SpellSlotLayoutGroup.constraintCount - mod;
            }
        }

        int newCount = adjustIndex + spellList.Count;
        int originCount = mSpellSlotList.Count;
        if (newCount <= originCount)
        {
            // Shrinking: slots at or past newCount are destroyed and removed, and the index steps
            // back so the slot that moves into that index is not skipped.
            for (int ii = 0; ii < mSpellSlotList.Count; ++ii)
            {
                if (ii < newCount)
                {
                    if (ii < spellList.Count)
                    {
                        mSpellSlotList[ii].Refresh(spellList[ii].Id, spellList[ii].Level);
                        // Selection goes by id, so every slot with a matching id gets isOn set; a
                        // spellId of zero selects none.
                        mSpellSlotList[ii].SlotToggle.isOn = spellId != 0 && spellList[ii].Id == spellId;
                    }
                    else
                    {
                        // Padding slots get id 0 and are never selected.
                        mSpellSlotList[ii].Refresh(0, 0);
                        mSpellSlotList[ii].SlotToggle.isOn = false;
                    }
                }
                else
                {
                    Destroy(mSpellSlotList[ii].gameObject);
                    mSpellSlotList.RemoveAt(ii);
                    --ii;
                }
            }
        }
        else
        {
            // Growing: existing slots are refreshed in place, and new ones are instantiated,
            // joined to the toggle group and listener, scaled to the cell the same way as the
            // leader slot, and appended.
            Vector3 oneScale = Vector3.one;
            Object asset = ResourceManager.Load("Prefab/Common", "SpellSlot");
            for (int ii = 0; ii < newCount; ++ii)
            {
                if (ii < originCount)
                {
                    if (ii < spellList.Count)
                    {
                        mSpellSlotList[ii].Refresh(spellList[ii].Id, spellList[ii].Level);
                        mSpellSlotList[ii].SlotToggle.isOn = spellId != 0 && spellList[ii].Id == spellId;
                    }
                    else
                    {
                        mSpellSlotList[ii].Refresh(0, 0);
                        mSpellSlotList[ii].SlotToggle.isOn = false;
                    }
                }
                else
                {
                    GameObject spellSlotInst = Instantiate(asset) as GameObject;
                    spellSlotInst.transform.SetParent(SpellSlotLayoutGroup.transform);
                    spellSlotInst.transform.localScale = oneScale;
                    SpellSlot spellSlot = spellSlotInst.GetComponent<SpellSlot>();
                    spellSlot.SlotToggle.group = SpellSlotToggleGroup;

                    if (ii < spellList.Count)
                    {
                        spellSlot.Refresh(spellList[ii].Id, spellList[ii].Level);
                        spellSlot.SlotToggle.isOn = spellId != 0 && spellList[ii].Id == spellId;
                    }
                    else
                    {
                        spellSlot.Refresh(0, 0);
                        spellSlot.SlotToggle.isOn = false;
                    }

                    spellSlot.SlotToggle.onValueChanged.AddListener(OnSpellSlotChanged);

                    LayoutElement le = spellSlotInst.GetComponent<LayoutElement>();
                    spellSlot.Container.transform.localScale = new Vector3(SpellSlotLayoutGroup.cellSize.x / le.preferredWidth, SpellSlotLayoutGroup.cellSize.y / le.preferredHeight);
                    le.preferredWidth = SpellSlotLayoutGroup.cellSize.x;
                    le.preferredHeight = SpellSlotLayoutGroup.cellSize.y;

                    mSpellSlotList.Add(spellSlot);
                }
            }
        }
    }

    /// <summary>
    /// Leader spells show a fixed caption and a description filled with the spell's parameter for
    /// the card's born star, formatted with "0.#"; born star 1 reads index 0. Ordinary spells take
    /// their name and their level-dependent description from common.Logic.
    /// </summary>
    void SpellUpdate(bool isLeaderSpell, int spellId, int spellLevel)
    {
        if (isLeaderSpell)
        {
            LeaderSpell leaderSpell = DbcManager.GetLeaderSpell(spellId);
            SpellName.text = DbcManager.GetUIText(UIText.text_leader_spell);
            Card card = DbcManager.GetCard(mTemplateId);
            SpellDesc.text = string.Format(DbcManager.GetGlobalText(leaderSpell.desc_lang_id), common.Logic.Percent(leaderSpell.born_star_param[card.born_star - 1], "0.#"));
        }
        else
        {
            SpellName.text = common.Logic.GetSpellName(spellId);
            SpellDesc.text = common.Logic.GetSpellDesc(spellId, spellLevel);
        }
    }

    /// <summary>
    /// Only a toggle switching on redraws the texts; switching off is ignored, and data with an id
    /// of zero or less leaves the texts unchanged.
    /// </summary>
    void OnSpellSlotChanged(bool value, System.Object data)
    {
        if (value)
        {
            SpellIdInfo info = data as SpellIdInfo;
            if (info.SpellId > 0)
            {
                SpellUpdate(info.IsLeaderSpell, info.SpellId, info.SpellLevel);
            }
        }
    }
}
