/*
 * Lets the player edit and save a two-round guild defense formation. Slots are built once in
 * OnStart and filled from the defense formation stored in PlayerDataMgr, and every show and every
 * server reply refills them from that store. Toggling bench cards, clicking a slot and dragging
 * between slots change only slot state. The IsActive flag on each FormationCardSlot is the state
 * that the bench toggles, leader lookup, fullness and duplicate checks all read. After an edit the
 * bench is redrawn and the leader text refreshed; the complete button sends the active slots as
 * C_SET_DEFENSE.
 */
using System.Collections.Generic;
using common;
using garravex;
using static Data;
using pb;
using UnityEngine;
using UnityEngine.UI;

public class TableGuildBattleInfoPlaceDefense : PanelTable
{
    public RectTransform[] FormationSlotRound1Parents;
    public RectTransform[] FormationSlotRound2Parents;
    public LeaderSpellDescriptionBar LeaderSpellDescBarRound1;
    public LeaderSpellDescriptionBar LeaderSpellDescBarRound2;
    public ScrollRect CardWaitScroll;
    public UIGridLayoutGroup GridLayoutGroup;
    public Button SettingBtn;
    public Text SettingBtnName;

    private Object mCellPrefab;
    /// <summary>
    /// Holds the slots of both rounds in one array, round 1 first; their IsActive flags are the
    /// unsaved formation being edited.
    /// </summary>
    private FormationCardSlot[] mFormationSlotList;
    /// <summary>
    /// The bench cards, sorted once in BuildWaitCardSlot; cell index i shows element i.
    /// </summary>
    private List<CardInfo> mWaitCardInfoList;
    private ScrollOptimizer1 mScrollOptimizer;

    private void Update()
    {        
        if (mScrollOptimizer != null)
        {
            mScrollOptimizer.Update();
        }
    }

    protected override void OnStart()
    {
        RegisterProtocolEvent<guild.S_SET_DEFENSE>(OPCODE.GUILD_S_SET_DEFENSE, OnSetGuildDefense);

        SettingBtnName.text = DbcManager.GetUIText(UIText.btn_defense_set_completed); 
        SettingBtn.onClick.AddListener(OnSettingCompleteClick); 

        // Formation slots are built before the bench because OnUpdateCell reads them to set each
        // toggle, and before the leader refresh that scans them.
        BuildFormationSlot();
        BuildWaitCardSlot();

        RefreshLeaderSpellDesc();
    }

    protected override void OnTableShow()
    {
        // Each show reloads the slots from the stored formation, so edits that were not sent
        // before the table was hidden are dropped.
        RefreshFormation();

        // The bench is redrawn after the slots change so its on and locked states match them.
        mScrollOptimizer.UpdateCell();
        RefreshLeaderSpellDesc();
    }

    private void OnSetGuildDefense(pb.guild.S_SET_DEFENSE msg)
    {
        // Slots are reloaded from the stored formation for every reply, whatever the error code,
        // before the result alert opens.
        RefreshFormation();
        mScrollOptimizer.UpdateCell();

        switch(msg.error_code)
        {
            case guild.S_SET_DEFENSE.ERROR_CODE.OK:
                GameUI.Open(PanelId.alert, new object[1] { DbcManager.GetUIText(UIText.alert_setting_success) });
                break;
            case guild.S_SET_DEFENSE.ERROR_CODE.SAME_CARD:
                GameUI.Open(PanelId.alert, new object[1] { DbcManager.GetUIText(UIText.alert_guild_battle_cannot_use_same_card) });
                break;
            default:
                GameUI.Open(PanelId.alert, new object[1] { DbcManager.GetUIText(UIText.alert_unknow_error) });
                Debugger.LogError("设置公会战防守阵容失败，错误码：" + msg.error_code);
                break;
        }
    }

    private GameObject OnBuildCell(int index)
    {
        if (index >= mWaitCardInfoList.Count)
            return null;

        return Instantiate(mCellPrefab) as GameObject;
    }

    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < mWaitCardInfoList.Count)
        {
            var waitCardCell = cell as FormationWaitCardSlot;

            // SlotId is 1-based: cell index 0 gets SlotId 1.
            waitCardCell.SlotId = index + 1;
            waitCardCell.Refresh(mWaitCardInfoList[index], false);

            // Listeners are cleared before isOn and isLocked are assigned and added back
            // afterwards. This keeps these assignments from being handled as player input and
            // stops a reused cell from collecting duplicate handlers.
            waitCardCell.SlotToggle.onValueChanged.RemoveAllListeners();
            waitCardCell.SlotToggle.onLocked.RemoveAllListeners();
            // A card not in the formation starts off and is locked when every slot is taken or a
            // card with the same template id is already placed. A placed card starts on and is
            // never locked, so it can be removed.
            if (null == GetFormationCardSlot(mWaitCardInfoList[index]))
            {
                waitCardCell.SlotToggle.isOn = false;
                waitCardCell.SlotToggle.isLocked = IsFormationFull() || IsSameTemplateIdInFormation(mWaitCardInfoList[index]);
            }
            else
            {
                waitCardCell.SlotToggle.isOn = true;
                waitCardCell.SlotToggle.isLocked = false;
            }

            waitCardCell.SlotToggle.onValueChanged.AddListener(OnWaitCardSlotChanged);
            waitCardCell.SlotToggle.onLocked.AddListener(OnWaitCardSlotLocked);
        }
    }

    private void BuildFormationSlot()
    {
        var battleType = DbcManager.GetBattleType(commdef.BATTLE_TYPE.PVE_GUILD_BATTLE);
        var battleFormation = DbcManager.GetBattleFormation(battleType.ally_formation_type);

        mFormationSlotList = new FormationCardSlot[FormationSlotRound1Parents.Length + FormationSlotRound2Parents.Length];

        Vector3 formationScale = Vector3.one;
        Vector2 formationPos = Vector2.zero;

        var prefab = ResourceManager.Load("Prefab/Common", "FormationCardSlot");
        for (var i = 0; i < mFormationSlotList.Length; i++)
        {
            int roundId;
            int positionNumber;
            RectTransform parent;
            FormationInfo formationInfo;

            var go = Instantiate(prefab) as GameObject;
            var slot = go.GetComponent<FormationCardSlot>();
            var formationTransform = (RectTransform)go.transform;
            // Indexes past round 1 map back to per-round positions: with 3 round-1 parents, i = 3
            // becomes round 2, position 1, parent FormationSlotRound2Parents[0].
            if (i < FormationSlotRound1Parents.Length)
            {
                roundId = 1;
                positionNumber = i + 1;
                parent = FormationSlotRound1Parents[i];
                formationInfo = GetFormationInfo(positionNumber, Data.PlayerDataMgr.User.GuildInfo.DefenseFormationRound1);
            }
            else
            {
                roundId = 2;
                positionNumber = i - FormationSlotRound1Parents.Length + 1;
                parent = FormationSlotRound2Parents[i - FormationSlotRound1Parents.Length];
                formationInfo = GetFormationInfo(positionNumber, Data.PlayerDataMgr.User.GuildInfo.DefenseFormationRound2);
            }

            formationTransform.SetParent(parent);
            formationTransform.localScale = formationScale;
            formationTransform.anchoredPosition = formationPos;

            slot.RoundId = roundId;
            slot.PositionNumber = positionNumber;

            CardInfo cardInfo;
            // A slot shows a card only when the stored entry exists and its card id is still in
            // the bag; otherwise the slot starts hidden and inactive.
            if (formationInfo != null && PlayerDataMgr.User.CardId2BagCardInfo.TryGetValue(formationInfo.CardId, out cardInfo))
            {
                slot.gameObject.SetActive(true);
                slot.IsActive = true;
                slot.Refresh(cardInfo, 0);
            }
            else
            {
                slot.gameObject.SetActive(false);
                slot.IsActive = false;
            }

            // The leader position comes from the ally formation type of the guild-battle battle
            // type, and it is the same number in both rounds.
            slot.IsLeader = (slot.PositionNumber == battleFormation.leader_pack_number);
            slot.ClickCallback = OnFormationSlotClick;

            // Each parent gets its own drag and drop pair. The drag side carries the slot so
            // OnDragEnd knows the source, and the drop side carries the round and position so
            // OnDropFormationCard knows the destination.
            var dragCard = parent.gameObject.AddComponent<DragFormationCard>();
            dragCard.FormationSlot = slot;
            dragCard.DragEndCallback = OnDragEnd;

            var dropCard = parent.gameObject.AddComponent<DropFormationCard>();
            dropCard.RoundId = roundId;
            dropCard.PositionNumber = positionNumber;
            dropCard.DropFormationCardCallback = OnDropFormationCard;

            mFormationSlotList[i] = slot;
        }
    }

    private void BuildWaitCardSlot()
    {
        // The bench list is read only here; shows and saves do not rebuild it.
        mWaitCardInfoList = common.Logic.SortFormationCard();
        mCellPrefab = ResourceManager.Load("Prefab/Common", "FormationWaitCardSlot");

        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);

        // The cell count equals the bench size, and OnBuildCell returns null for any index at or
        // beyond it.
        mScrollOptimizer.SetMaxCell(mWaitCardInfoList.Count);
        mScrollOptimizer.start = true;
    }

    private FormationInfo GetFormationInfo(int positionNumber, List<FormationInfo> formationInfoList)
    {
        // Returns the first stored entry with a matching position, or null if that position is
        // empty.
        for (var i = 0; i < formationInfoList.Count; i++)
        {
            FormationInfo formation = formationInfoList[i];
            if (positionNumber == formation.PositionNumber)
                return formation;
        }
        return null;
    }

    private void RefreshFormation()
    {
        for (var i = 0; i < mFormationSlotList.Length; ++i)
        {
            var formationInfo = GetFormationInfo(mFormationSlotList[i].PositionNumber,
                mFormationSlotList[i].RoundId == 1 ? Data.PlayerDataMgr.User.GuildInfo.DefenseFormationRound1 : Data.PlayerDataMgr.User.GuildInfo.DefenseFormationRound2);
            CardInfo cardInfo;
            // Uses the same rule as BuildFormationSlot: the entry must exist and its card must
            // still be in the bag.
            if (formationInfo != null && PlayerDataMgr.User.CardId2BagCardInfo.TryGetValue(formationInfo.CardId, out cardInfo))
            {
                mFormationSlotList[i].IsActive = true;
                mFormationSlotList[i].gameObject.SetActive(true);
                mFormationSlotList[i].Refresh(cardInfo, 0);
            }
            else
            {
                mFormationSlotList[i].IsActive = false;
                mFormationSlotList[i].gameObject.SetActive(false);
            }
        }
    }

    private bool IsAnyRoundFormationEmpty()
    {
        var isRound1Empty = true;
        var isRound2Empty = true;
        for (var i = 0; i < mFormationSlotList.Length; ++i)
        {
            if (mFormationSlotList[i].IsActive)
            {
                if (mFormationSlotList[i].RoundId == 1)
                    isRound1Empty = false;
                else
                    isRound2Empty = false;
            }
        }

        // Returns true if either round has no active slot, since saving needs at least one card in
        // each round.
        return isRound1Empty || isRound2Empty;
    }

    private FormationCardSlot GetFormationCardSlot(CardInfo cardInfo)
    {
        for (var i = 0; i < mFormationSlotList.Length; ++i)
        {
            var slot = mFormationSlotList[i];
            // Matches on the card instance Id, not the template, so it finds exactly the slot
            // holding this card; null means the card is only on the bench.
            if (slot.IsActive && slot.CardInfo.Id == cardInfo.Id)
                return slot;
        }
        return null;
    }

    private FormationCardSlot GetFirstEmptyFormationSlot()
    {
        for (var i = 0; i < mFormationSlotList.Length; ++i)
        {
            var slot = mFormationSlotList[i];
            // Array order puts round 1 first, so a toggled bench card fills round 1 positions
            // before round 2.
            if (slot.IsActive == false)
                return slot;
        }
        return null;
    }

    private bool IsFormationFull()
    {
        // Full means every slot of both rounds is active.
        for (var i = 0; i < mFormationSlotList.Length; ++i)
        {
            var slot = mFormationSlotList[i];
            if (slot.IsActive == false)
                return false;
        }
        return true;
    }

    private bool IsSameTemplateIdInFormation(CardInfo cardInfo)
    {
        for (var i = 0; i < mFormationSlotList.Length; ++i)
        {
            var slot = mFormationSlotList[i];
            // Matching on template id blocks a second copy of the same card kind. OnUpdateCell
            // calls this only for unplaced cards, so a card never matches itself.
            if (slot.IsActive && cardInfo.TemplateId == slot.CardInfo.TemplateId)
                return true;
        }
        return false;
    }

    private void GetLeaderCard(out CardInfo round1LeaderCard, out CardInfo round2LeaderCard)
    {
        round1LeaderCard = null;
        round2LeaderCard = null;
        for (var i = 0; i < mFormationSlotList.Length; ++i)
        {
            // Only the leader position of each round counts, and only while a card sits in it;
            // otherwise that round yields null and the no-buff text.
            if (mFormationSlotList[i].IsLeader && mFormationSlotList[i].IsActive)
            {
                if (mFormationSlotList[i].RoundId == 1)
                    round1LeaderCard = mFormationSlotList[i].CardInfo;
                else
                    round2LeaderCard = mFormationSlotList[i].CardInfo;
            }
        }
    }

    private bool GetLeaderSpellDesc(CardInfo leaderCard, out string spellDesc)
    {
        if (leaderCard == null)
        {
            spellDesc = DbcManager.GetUIText(UIText.text_no_buff);
            return false;
        }

        var cardBase = DbcManager.GetCard(leaderCard.TemplateId);
        // Awakened cards use the awakened data's leader spell; a spell id of 0 means no leader
        // skill.
        var cardData = leaderCard.Awakened ? cardBase.awakened_data : cardBase.normal_data;
        if (cardData.leader_spell_id == 0)
        {
            spellDesc = DbcManager.GetUIText(UIText.text_no_buff);
            return false;
        }

        var leaderSpell = DbcManager.GetLeaderSpell(cardData.leader_spell_id);
        // born_star is 1-based: born_star 5 reads born_star_param[4], formatted as a percent with
        // at most one decimal.
        spellDesc = string.Format(DbcManager.GetGlobalText(leaderSpell.desc_lang_id), common.Logic.Percent(leaderSpell.born_star_param[cardBase.born_star - 1], "0.#"));

        // The text is already set. The flag is false for arena or dungeon conditioned spells and
        // true otherwise.
        switch (leaderSpell.condition)
        {
            case commdef.LEADER_SPELL_CONDITION.L_ARENA:
            case commdef.LEADER_SPELL_CONDITION.L_DUNGEON:
                return false;
            default:
                return true;
        }
    }

    private void RefreshLeaderSpellDesc()
    {
        CardInfo round1LeaderCard;
        CardInfo round2LeaderCard;
        GetLeaderCard(out round1LeaderCard, out round2LeaderCard);

        string round1SpellDesc;
        var isRound1LeaderSpell = GetLeaderSpellDesc(round1LeaderCard, out round1SpellDesc);
        LeaderSpellDescBarRound1.Refresh(isRound1LeaderSpell, round1SpellDesc);

        string round2SpellDesc;
        var isRound2LeaderSpell = GetLeaderSpellDesc(round2LeaderCard, out round2SpellDesc);
        LeaderSpellDescBarRound2.Refresh(isRound2LeaderSpell, round2SpellDesc);
    }

    private bool IsFormationChange()
    {
        var slotActiveCount = 0;
        for (var i = 0; i < mFormationSlotList.Length; ++i)
        {
            var slot = mFormationSlotList[i];
            if (slot.IsActive)
            {
                var formationInfo = GetFormationInfo(slot.PositionNumber, slot.RoundId == 1 ? Data.PlayerDataMgr.User.GuildInfo.DefenseFormationRound1 : Data.PlayerDataMgr.User.GuildInfo.DefenseFormationRound2);
                if (formationInfo == null || slot.CardInfo.Id != formationInfo.CardId)
                    return true;
                slotActiveCount++;
            }
        }

        return slotActiveCount != (Data.PlayerDataMgr.User.GuildInfo.DefenseFormationRound1.Count + Data.PlayerDataMgr.User.GuildInfo.DefenseFormationRound2.Count);
    }

    private FormationCardSlot GetFormationSlot(int roundId, int positionNumber)
    {
        for (var i = 0; i < mFormationSlotList.Length; ++i)
        {
            var slot = mFormationSlotList[i];
            // Matches on round and position to find the slot under a drop target.
            if (roundId == slot.RoundId && positionNumber == slot.PositionNumber)
                return slot;
        }
        return null;
    }

    /// <summary>
    /// The dragged slot is emptied when the drag ends outside any card slot; a release over a slot
    /// goes to the drop handler instead, which shows it again when it is the card's own.
    /// </summary>
    private void OnDragEnd(FormationCardSlot dragSlot)
    {
        dragSlot.IsActive = false;
        dragSlot.gameObject.SetActive(false);

        // The bench is redrawn so the removed card can be toggled on again and locks can lift.
        mScrollOptimizer.UpdateCell();
        RefreshLeaderSpellDesc();

        SeManager.Play(PlayerDataMgr.Config.SeUIButton02);
    }

    private void OnDropFormationCard(FormationCardSlot srcSlot, int dstRoundId, int dstPositionNumber)
    {
        SeManager.Play(PlayerDataMgr.Config.SeUIButton03);

        // Dropping on the card's own slot only shows it again, since the drag begin hid it.
        if (dstRoundId == srcSlot.RoundId && dstPositionNumber == srcSlot.PositionNumber)
        {
            srcSlot.gameObject.SetActive(true);
            return;
        }

        // The source card and aid id are saved before srcSlot.Refresh overwrites them in a swap.
        var srcCardInfo = srcSlot.CardInfo;
        var srcAidId = srcSlot.AidId;

        var dstSlot = GetFormationSlot(dstRoundId, dstPositionNumber);
        // A drop on an occupied slot swaps cards and aid ids. A drop on an empty slot moves the
        // card there and empties the source.
        if (dstSlot.IsActive)
        {
            var dstCardInfo = dstSlot.CardInfo;
            var desAidId = dstSlot.AidId;
            srcSlot.Refresh(dstCardInfo, desAidId);
            srcSlot.gameObject.SetActive(true);
        }
        else
        {
            srcSlot.IsActive = false;
            srcSlot.gameObject.SetActive(false);
            dstSlot.gameObject.SetActive(true);
            dstSlot.IsActive = true;
        }

        dstSlot.Refresh(srcCardInfo, srcAidId);
        // The bench needs no redraw because a swap or move keeps the same set of placed cards, but
        // the leader position may now hold a different card.
        RefreshLeaderSpellDesc();
    }

    private void OnWaitCardSlotChanged(bool value, object data)
    {
        var cardInfo = data as CardInfo;
        if (value)
        {
            // Turning a toggle on places the card in the first empty slot with aid id 0.
            var slot = GetFirstEmptyFormationSlot();

            slot.IsActive = true;
            slot.gameObject.SetActive(true);
            slot.Refresh(cardInfo, 0);
        }
        else
        {
            // Turning a toggle off empties the slot that holds this card, if any slot does.
            var slot = GetFormationCardSlot(cardInfo);
            if (null != slot)
            {
                slot.IsActive = false;
                slot.gameObject.SetActive(false);
            }
        }

        // Any toggle can change the fullness and template checks, so every bench cell redraws.
        mScrollOptimizer.UpdateCell();

        RefreshLeaderSpellDesc();
    }

    private void OnWaitCardSlotLocked(object data)
    {
        // A locked toggle reports a full formation first; otherwise the lock came from a duplicate
        // template id.
        if (IsFormationFull())
        {
            GameUI.Open(PanelId.alert, new object[1] { DbcManager.GetUIText(UIText.alert_formation_full) });
            return;
        }
        GameUI.Open(PanelId.alert, new object[1] { DbcManager.GetUIText(UIText.alert_guild_battle_cannot_use_same_card) });
    }
    
    private void OnFormationSlotClick(FormationCardSlot slot)
    {
        // Clicking a placed card takes it off the formation. The redraw returns it to the bench as
        // off and may unlock other cards.
        slot.IsActive = false;
        slot.gameObject.SetActive(false);

        mScrollOptimizer.UpdateCell();
        RefreshLeaderSpellDesc();
    }

    private void OnSettingCompleteClick()
    {
        if (IsAnyRoundFormationEmpty())
        {
            GameUI.Open(PanelId.alert, new object[1] { DbcManager.GetUIText(UIText.alert_guild_formation_need_place_one_card_each_round) });
            return;
        }

        var msg = new guild.C_SET_DEFENSE();
        for (var i = 0; i < mFormationSlotList.Length; ++i)
        {
            // Only active slots are sent, as round, position and card instance id; the result
            // arrives in OnSetGuildDefense.
            if (mFormationSlotList[i].IsActive)
            {
                if (mFormationSlotList[i].RoundId == 1)
                {
                    msg.round_1.Add(new pb.common.FormationInfo ()
                    {
                        position_number = mFormationSlotList[i].PositionNumber,
                        card_id = mFormationSlotList[i].CardInfo.Id
                    });
                }
                else
                {
                    msg.round_2.Add(new pb.common.FormationInfo ()
                    {
                        position_number = mFormationSlotList[i].PositionNumber,
                        card_id = mFormationSlotList[i].CardInfo.Id
                    });
                }
            }
        }

        Session.SendMessage(OPCODE.GUILD_C_SET_DEFENSE, msg);
    }
}
