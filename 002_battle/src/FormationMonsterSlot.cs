/*
 * Shows one enemy unit of a battle formation. Refresh draws the card from the formation entry and
 * finds the matching unit row by its number in the pack. It then sets the boss mark and the leader
 * icon from that row and from the card data. A click passes the stored unit row and formation
 * entry to the monster detail panel, so Refresh must run before the slot can be clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class FormationMonsterSlot : MonoBehaviour
{
    public CardSlot CardSlot;
    public Image LeaderIcon;
    public Image BossMark;
    public Button SlotBtn;

    /// <summary>
    /// Cached by Refresh and read by OnSlotClick; it stays null until the first Refresh.
    /// </summary>
    garravex.BattleFormation.UnitInfo mUnitInfo = null;
    MonsterFormationInfo mFormationInfo = null;

    private void Start()
    {
        SlotBtn.onClick.AddListener(OnSlotClick);
    }

    public void Refresh(garravex.BattleFormation dbcBattleFormation, MonsterFormationInfo formationInfo)
    {
        mFormationInfo = formationInfo;
        CardSlot.Refresh(mFormationInfo.TemplateId, mFormationInfo.Star, mFormationInfo.Awakened, mFormationInfo.Level, false);

        mUnitInfo = common.Logic.GetFormationUnitInfoByNumberInPack(dbcBattleFormation, mFormationInfo.NumberInPack);

        // The boss mark shows for either boss display type, big or small.
        BossMark.gameObject.SetActive(mUnitInfo.unit_show_type == garravex.UnitShowType.big_boss ||
            garravex.UnitShowType.small_boss == mUnitInfo.unit_show_type);

        // Only the formation's leader entry can show a leader icon, and a leader that is a big
        // boss or a crystal still hides it.
        if (dbcBattleFormation.leader_pack_number == mFormationInfo.NumberInPack)
        {
            if (mUnitInfo.unit_type == commdef.UNIT_TYPE.UNIT_BIG_BOSS ||
                mUnitInfo.unit_type == commdef.UNIT_TYPE.UNIT_CRYSTAL)
            {
                LeaderIcon.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                garravex.Card card = DbcManager.GetCard(mFormationInfo.TemplateId);
                // Awakened cards read their leader spell from the awakened data set and others
                // from the normal one; an id of zero or less means there is no leader spell, so
                // the icon's parent is hidden.
                garravex.Card.Data data = mFormationInfo.Awakened ? card.awakened_data : card.normal_data;
                if (data.leader_spell_id > 0)
                {
                    LeaderIcon.transform.parent.gameObject.SetActive(true);
                    garravex.LeaderSpell leaderSpell = DbcManager.GetLeaderSpell(data.leader_spell_id);
                    garravex.LeaderSpellType leaderSpellType = DbcManager.GetLeaderSpellType(leaderSpell.type);
                    LeaderIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Spell", leaderSpellType.icon);
                }
                else
                {
                    LeaderIcon.transform.parent.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            LeaderIcon.transform.parent.gameObject.SetActive(false);
        }
    }

    void OnSlotClick()
    {
        GameUI.Open(garravex.PanelId.monster_detail, mUnitInfo, mFormationInfo);
    }
}
