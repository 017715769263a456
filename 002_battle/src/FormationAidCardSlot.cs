/*
 * A scroll cell that shows one helper (aid) card in formation selection. The aid id is kept in the
 * toggle's data and used to look up the card in the user's aid table. Refresh shows the card and
 * its owner name, and marks used cards. An unused card also shows a leader-skill icon when it has
 * one. A long press on any toggle state opens the card detail panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using garravex;

public class FormationAidCardSlot : ScrollCell
{
    public CardSlot CardSlot;
    public Image LeaderIcon;
    public GameObject ForbiddenMark;
    public Text AidName;
    public UIToggle SlotToggle;

    /// <summary>
    /// The stored data is cast back to long, so it must be set through Refresh first.
    /// </summary>
    public long AidId
    { get { return (long)SlotToggle.data; } }

    void Start()
    {
        // Long press is attached to all three toggle buttons, so it works whether the slot is
        // checked, unchecked or locked.
        SlotToggle.checkBtn.gameObject.AddComponent<LongPressHandler>().onLongPress.AddListener(OnLongPress);
        SlotToggle.uncheckBtn.gameObject.AddComponent<LongPressHandler>().onLongPress.AddListener(OnLongPress);
        SlotToggle.lockedBtn.gameObject.AddComponent<LongPressHandler>().onLongPress.AddListener(OnLongPress);
    }

    public void Refresh(long aidId)
    {
        SlotToggle.data = aidId;
        AidCardInfo aidCard;
        Data.PlayerDataMgr.User.UserId2AidCard.TryGetValue(aidId, out aidCard);

        AidName.text = aidCard.AidName;
        CardSlot.Refresh(aidCard.AidCard.TemplateId, aidCard.AidCard.Star, aidCard.AidCard.Awakened, aidCard.AidCard.Level, false);

        // A used aid card shows the forbidden mark, and its leader icon is hidden regardless of
        // skill.
        if (aidCard.IsUsed)
        {
            ForbiddenMark.SetActive(true);
            LeaderIcon.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            ForbiddenMark.SetActive(false);
            Card dbcCard = DbcManager.GetCard(aidCard.AidCard.TemplateId);
            // The leader skill comes from the awakened or normal data, depending on the card's
            // awakened flag. An id of 0 or less means no skill, and the icon's parent is hidden.
            Card.Data dbcCardData = aidCard.AidCard.Awakened ? dbcCard.awakened_data : dbcCard.normal_data;
            if (dbcCardData.leader_spell_id > 0)
            {
                LeaderIcon.transform.parent.gameObject.SetActive(true);
                LeaderSpell leaderSpell = DbcManager.GetLeaderSpell(dbcCardData.leader_spell_id);
                LeaderSpellType leaderSpellType = DbcManager.GetLeaderSpellType(leaderSpell.type);
                LeaderIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Spell", leaderSpellType.icon);
            }
            else
            {
                LeaderIcon.transform.parent.gameObject.SetActive(false);
            }
        }
    }

    private void OnLongPress()
    {
        AidCardInfo aidCard;
        // The lookup is repeated at press time, so an aid id no longer in the table logs an error
        // instead of opening the panel.
        if (Data.PlayerDataMgr.User.UserId2AidCard.TryGetValue((long)SlotToggle.data, out aidCard))
        {
            GameUI.Open(PanelId.card_detail, aidCard.AidName, aidCard.AidLevel, aidCard.AidCard);
        }
        else
        {
            Debugger.LogError("OnLongPress::FormationAidCardSlot:助战卡牌不存在：" + (long)SlotToggle.data);
        }
    }

}
