/*
 * One formation slot that holds either the player's own card or a helper (aid) card. Refresh picks
 * the card from the argument or from the user's aid table, and draws it. It shows a leader-skill
 * icon only when the slot is marked as leader and the card has a leader skill. A click passes the
 * slot to an assigned callback. A long press opens the card detail panel with the right owner's
 * name and level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using garravex;

public class FormationCardSlot : MonoBehaviour
{
    public Animator AnimatorCtrl;
    public CardSlot CardSlot;
    public Image LeaderIcon;
    public Button SlotBtn;
    private Callback<FormationCardSlot> mClickCallback;
    private bool mIsActive = false;
    private int mPositionNumber;
    private bool mIsLeader = false;
    private CardInfo mCardInfo = null;
    /// <summary>
    /// 0 means an own card; any other value is an aid id, and IsAid is true.
    /// </summary>
    private long mAidId;
    /// <summary>
    /// Starts at 1 until set.
    /// </summary>
    private int mRoundId = 1;

    public Callback<FormationCardSlot> ClickCallback
    { set { mClickCallback = value; } }

    public bool IsActive
    {
        get { return mIsActive; }
        set { mIsActive = value; }
    }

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

    public CardInfo CardInfo
    {
        get { return mCardInfo; }
    }

    public long AidId
    {
        get { return mAidId; }
    }

    public bool IsAid
    {
        get { return 0 != mAidId; }
    }

    void Start()
    {
        LongPressHandler lph = SlotBtn.gameObject.AddComponent<LongPressHandler>();
        lph.onLongPress.AddListener(OnLongPress);
        SlotBtn.onClick.AddListener(OnSlotClick);
    }

    /// <summary>
    /// IsLeader must be set before calling this, because the leader icon is decided here from its
    /// current value.
    /// </summary>
    public void Refresh(CardInfo cardInfo, long aidId = 0)
    {        
        mAidId = aidId;
        if (0 == mAidId)
        {
            mCardInfo = cardInfo;
        }
        else
        {
            AidCardInfo aidCardInfo;
            // For an aid id, the cardInfo argument is ignored and the card comes from the user's
            // aid table.
            Data.PlayerDataMgr.User.UserId2AidCard.TryGetValue(mAidId, out aidCardInfo);
            mCardInfo = aidCardInfo.AidCard;
        }        

        CardSlot.Refresh(mCardInfo.TemplateId, mCardInfo.Star, mCardInfo.Awakened, mCardInfo.Level, false);
        if (mIsLeader)
        {
            Card dbcCard = DbcManager.GetCard(mCardInfo.TemplateId);
            // The leader skill comes from the awakened or normal data, following the card's
            // awakened flag.
            Card.Data dbcCardData = mCardInfo.Awakened ? dbcCard.awakened_data : dbcCard.normal_data;
            if (dbcCardData.leader_spell_id > 0)
            {
                LeaderIcon.transform.parent.gameObject.SetActive(true);
                LeaderSpell leaderSpell = DbcManager.GetLeaderSpell(dbcCardData.leader_spell_id);
                LeaderSpellType leaderSpellType = DbcManager.GetLeaderSpellType(leaderSpell.type);
                LeaderIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Spell", leaderSpellType.icon);
            }
            else
            {
                // A leader card without a skill, where the id is 0 or less, hides the icon's
                // parent.
                LeaderIcon.transform.parent.gameObject.SetActive(false); 
            }
        }
        else
        {
            LeaderIcon.transform.parent.gameObject.SetActive(false); 
        }
    }

    public void PlayAnim()
    {
        // The animation restarts from the beginning on layer 0 each call, even if it is already
        // playing.
        AnimatorCtrl.Play("card_into_slot", 0, 0);
    }

    private void OnLongPress()
    {
        // Before any Refresh, mCardInfo is null and a long press does nothing.
        if (mCardInfo != null)
        {
            if (0 == mAidId)
            {
                // Own cards show the current player's name and level. Aid cards show the aid
                // owner's name and level.
                GameUI.Open(PanelId.card_detail, Data.PlayerDataMgr.User.Name, Data.PlayerDataMgr.User.BaseAttr.Level, mCardInfo);
            }
            else
            {
                AidCardInfo aidCardInfo;
                Data.PlayerDataMgr.User.UserId2AidCard.TryGetValue(mAidId, out aidCardInfo);
                GameUI.Open(PanelId.card_detail, aidCardInfo.AidName, aidCardInfo.AidLevel, mCardInfo);
            }            
        }
    }

    private void OnSlotClick()
    {
        // ClickCallback must be assigned before the button is clicked.
        mClickCallback.Invoke(this);
    }

}
