/*
 * Shows one enemy card in a guild battle formation slot, builds a MonsterFormationInfo from the
 * server's rival card, and opens the monster detail panel when tapped. Refresh draws the card
 * straight from the message and updates the one formation record the slot owns. The leader badge
 * follows the same rule as on ally slots, so IsLeader must be set before Refresh. A tap looks up
 * the unit's formation info using the stored position number, so Refresh must run first.
 */
using common;
using garravex;
using UnityEngine;
using UnityEngine.UI;

using static Data;
using pb;

public class GuildBattleEnemyFormationSlot : MonoBehaviour
{
    public CardSlot CardSlot = null;
    public Image LeaderIcon = null;
    public Button SlotBtn = null;

    private int mPositionNumber = 0;
    private bool mIsLeader = false;
    private bool mIsActive = false;
    private MonsterFormationInfo mFormationInfo = null;
    private int mRoundId = 1;

    public int RoundId
    {
        get { return mRoundId; }
        set { mRoundId = value; }
    }

    public int PositionNumber
    {
        get { return mPositionNumber; }
        set { mPositionNumber = value; }
    }

    public bool IsLeader
    {
        get { return mIsLeader; }
        set { mIsLeader = value; }
    }

    public bool IsActive
    {
        get { return mIsActive; }
        set { mIsActive = value; }
    }

    public MonsterFormationInfo FormationInfo
    {
        get { return mFormationInfo; }
    }

    void Start()
    {
        SlotBtn.onClick.AddListener(OnSlotClick);
    }

    public void Refresh(pb.guild.RivalCard pbEnemyCard)
    {
        // The first Refresh creates the record. Later calls overwrite its fields in place, so the
        // object returned by FormationInfo stays the same reference for the slot's lifetime.
        if (mFormationInfo == null)
        {
            mFormationInfo = new MonsterFormationInfo {
                NumberInPack = pbEnemyCard.position_number,
                TemplateId = pbEnemyCard.template_id,
                Star = pbEnemyCard.star,
                Awakened = pbEnemyCard.awakened,
                Level = pbEnemyCard.level
            };
        }
        else
        {
            mFormationInfo.NumberInPack = pbEnemyCard.position_number;
            mFormationInfo.TemplateId = pbEnemyCard.template_id;
            mFormationInfo.Star = pbEnemyCard.star;
            mFormationInfo.Awakened = pbEnemyCard.awakened;
            mFormationInfo.Level = pbEnemyCard.level;
        }

        // The card is drawn from the message fields, not from the stored record. Both hold the
        // same values after the copy above.
        CardSlot.Refresh(pbEnemyCard.template_id, pbEnemyCard.star, pbEnemyCard.awakened, pbEnemyCard.level, false);
        // The badge is hidden for non-leaders, and for leaders whose normal or awakened data has
        // no positive leader_spell_id.
        if (mIsLeader)
        {
            Card dbcCard = DbcManager.GetCard(pbEnemyCard.template_id);
            Card.Data dbcCardData = pbEnemyCard.awakened ? dbcCard.awakened_data : dbcCard.normal_data;
            if (dbcCardData.leader_spell_id > 0)
            {
                LeaderIcon.transform.parent.gameObject.SetActive(true);
                LeaderSpell dbcLeaderSpell = DbcManager.GetLeaderSpell(dbcCardData.leader_spell_id);
                LeaderSpellType dbcLeaderSpellType = DbcManager.GetLeaderSpellType(dbcLeaderSpell.type);
                LeaderIcon.sprite = Logic.LoadSprite("Prefab/Icon/Spell", dbcLeaderSpellType.icon);
            }
            else
            {
                LeaderIcon.transform.parent.gameObject.SetActive(false);
            }
        }
        else
        {
            LeaderIcon.transform.parent.gameObject.SetActive(false);
        }
    }

    void OnSlotClick()
    {
        // The unit info comes from the ally_formation_type of the PVE_GUILD_BATTLE battle type,
        // matched on the position number copied from the rival card.
        BattleType dbcBattleType = DbcManager.GetBattleType(commdef.BATTLE_TYPE.PVE_GUILD_BATTLE);
        BattleFormation dbcBattleFormation = DbcManager.GetBattleFormation(dbcBattleType.ally_formation_type);
        BattleFormation.UnitInfo dbcUnitInfo = Logic.GetFormationUnitInfoByNumberInPack(dbcBattleFormation, mFormationInfo.NumberInPack);

        GameUI.Open(PanelId.monster_detail, dbcUnitInfo, mFormationInfo);
    }
}
