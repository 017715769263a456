/*
 * Shows one ally card in a guild battle formation slot, with a leader-spell badge for leaders, and
 * opens the card detail panel when tapped. Refresh stores the card, which OnSlotClick later passes
 * on. IsLeader must be set before Refresh, because Refresh reads it to decide on the badge.
 * RoundId, PositionNumber and IsActive are only stored here for other code to read.
 */
using common;
using garravex;
using UnityEngine;
using UnityEngine.UI;

using static Data;

public class GuildBattleAllyFormationSlot : MonoBehaviour {

    public CardSlot CardSlot = null;
    public Image LeaderIcon = null;
    public Button SlotBtn = null;

    private int mPositionNumber = 0;
    private bool mIsLeader = false;
    private bool mIsActive = false;
    private CardInfo mMemberCard = null;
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

    public CardInfo MemberCard
    {
        get { return mMemberCard; }
    }

	void Start() {
        SlotBtn.onClick.AddListener(OnSlotClick);
	}

    public void Refresh(CardInfo memberCard)
    {
        // OnSlotClick reads this stored card, so a click before the first Refresh has no card to
        // show.
        mMemberCard = memberCard;
        CardSlot.Refresh(mMemberCard.TemplateId, mMemberCard.Star, mMemberCard.Awakened, mMemberCard.Level, false);
        // The badge is the parent object of LeaderIcon. It is hidden for non-leaders, and also for
        // leaders whose chosen card data has a leader_spell_id of zero or less.
        if (mIsLeader)
        {
            Card dbcCard = DbcManager.GetCard(mMemberCard.TemplateId);
            // An awakened card reads its leader spell from awakened_data, and any other card reads
            // it from normal_data.
            Card.Data dbcCardData = mMemberCard.Awakened ? dbcCard.awakened_data : dbcCard.normal_data;
            if (dbcCardData.leader_spell_id > 0)
            {
                LeaderIcon.transform.parent.gameObject.SetActive(true);
                LeaderSpell dbcLeaderSpell = DbcManager.GetLeaderSpell(dbcCardData.leader_spell_id);
                LeaderSpellType dbcLeaderSpellType = DbcManager.GetLeaderSpellType(dbcLeaderSpell.type);
                // The icon comes from the spell's type record, not from the spell itself.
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
        // The current player's name and level go to the detail panel with the card, as the card's
        // owner.
        GameUI.Open(PanelId.card_detail, Data.PlayerDataMgr.User.Name,
                Data.PlayerDataMgr.User.BaseAttr.Level, mMemberCard);
    }
}
