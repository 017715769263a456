/*
 * Lets the player edit their arena defense formation. A fixed row of formation slots mirrors the
 * stored ArenaInfo.DefenseFormation, and a virtualized scroll list of wait cards uses toggles to
 * put cards into the formation or take them out. Clicks, drags, drops and toggles change only each
 * slot's IsActive and card. The edited formation goes to the server only when the setting button
 * is pressed, and RefreshFormation reloads the slots from stored data whenever the table is shown
 * and whenever the reply arrives. OnStart builds the formation slots before the wait list so that
 * the cell callbacks can look the slots up.
 */
using garravex;
using pb;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TableArenaDefense : PanelTable
{
    private Object mCellPrefab;
    /// <summary>
    /// Index i holds the slot for PositionNumber i + 1. IsActive marks whether that position holds
    /// a card in the edited, unsaved formation.
    /// </summary>
    private FormationCardSlot[] mFormationSlotList;
    /// <summary>
    /// Candidate cards from common.Logic.SortFormationCard. A list index is the scroll cell index,
    /// and a cell's SlotId is that index + 1.
    /// </summary>
    private List<CardInfo> mWaitCardInfoList;
    private ScrollOptimizer1 mScrollOptimizer;

    /// <summary>
    /// Its length sets how many formation slots are built. Each parent also receives the drag and
    /// drop components for its position.
    /// </summary>
    public RectTransform[] FormationSlotParents;
    public LeaderSpellDescriptionBar LeaderSpellDescBar;
    public ScrollRect CardWaitScroll;
    public UIGridLayoutGroup GridLayoutGroup;

    public Button SettingBtn;
    public Text SettingBtnName;

    /// <summary>
    /// Drives the scroll optimizer every frame. The optimizer stays null until OnStart creates it.
    /// </summary>
    void Update()
    {
        if (mScrollOptimizer != null)
        {
            mScrollOptimizer.Update();
        }
    }

    protected override void OnStart()
    {
        RegisterProtocolEvent<pb.arena.S_SET_DEFENSE>(OPCODE.ARENA_S_SET_DEFENSE, OnSetArenaDefense);

        // 设置完成
        SettingBtnName.text = DbcManager.GetUIText(UIText.btn_defense_set_completed);
        SettingBtn.onClick.AddListener(OnSettingCompleteClick);

        BuildFormationSlot();
        BuildWaitCardSlot();
        RefreshLeaderSpellDesc();
    }

    /// <summary>
    /// Throws away unsaved edits by reloading the slots from the stored formation. It then redraws
    /// the wait cells so their toggles match the reloaded slots.
    /// </summary>
    protected override void OnTableShow()
    {
        RefreshFormation();
        mScrollOptimizer.UpdateCell();
        RefreshLeaderSpellDesc();
    }

    /// <summary>
    /// The slots are reloaded from ArenaInfo before the result is reported, so the view shows
    /// whatever is stored at that point, whether the request succeeded or not.
    /// </summary>
    private void OnSetArenaDefense(pb.arena.S_SET_DEFENSE msg)
    {
        RefreshFormation();
        mScrollOptimizer.UpdateCell();

        switch (msg.error_code)
        {
            case pb.arena.S_SET_DEFENSE.ERROR_CODE.OK:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_setting_success));
                break;
            case pb.arena.S_SET_DEFENSE.ERROR_CODE.CANT_SET_WHEN_SETTLE:
                // During weekly settlement the formation can't be changed, so a countdown to
                // WeeklySettleEndUtc is shown instead of an alert.
                GameUI.Open(PanelId.countdown, Data.PlayerDataMgr.User.ArenaInfo.WeeklySettleEndUtc, DbcManager.GetUIText(UIText.popup_arena_weekly_settle));
                break;
            default:
                GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_unknow_error));
                Debugger.LogError("设置竞技场防守阵容失败，错误码：" + msg.error_code);
                break;
        }
    }

    private GameObject OnBuildCell(int index)
    {
        // Returning null builds no cell for indices past the card list.
        if (index >= mWaitCardInfoList.Count)
            return null;

        GameObject go = Instantiate(mCellPrefab) as GameObject;
        return go;
    }

    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index >= mWaitCardInfoList.Count)
            return;

        FormationWaitCardSlot slot = cell as FormationWaitCardSlot;
        slot.SlotId = index + 1;
        slot.Refresh(mWaitCardInfoList[index]);

        // Listeners are removed before isOn and isLocked are set and added again afterwards. This
        // keeps these assignments from reaching any handler, and a reused cell ends up with
        // exactly one listener of each kind.
        slot.SlotToggle.onValueChanged.RemoveAllListeners();
        slot.SlotToggle.onLocked.RemoveAllListeners();

        // A card outside the formation is unchecked. It is locked only when every formation slot
        // is active, and pressing it then shows the formation-full alert through
        // OnWaitCardSlotLocked.
        if (null == GetFormationCardSlot(mWaitCardInfoList[index]))
        {
            slot.SlotToggle.isOn = false;
            slot.SlotToggle.isLocked = IsFormationFull();
        }
        else
        {
            // A card already in the formation is checked and never locked, so it can always be
            // unchecked to remove it.
            slot.SlotToggle.isOn = true;
            slot.SlotToggle.isLocked = false;
        }
        
        slot.SlotToggle.onValueChanged.AddListener(OnWaitCardSlotChanged);
        slot.SlotToggle.onLocked.AddListener(OnWaitCardSlotLocked);
    }

    /// <summary>
    /// 创建上阵槽
    /// </summary>
    private void BuildFormationSlot()
    {
        // The leader position comes from the ally formation of the PVE_ARENA_DUEL battle type.
        BattleType battleType = DbcManager.GetBattleType(commdef.BATTLE_TYPE.PVE_ARENA_DUEL);
        BattleFormation battleFormation = DbcManager.GetBattleFormation(battleType.ally_formation_type);
        mFormationSlotList = new FormationCardSlot[FormationSlotParents.Length];
        Vector3 localScale = Vector3.one;
        Vector2 anchoredPosition = Vector2.zero;
        Object obj = ResourceManager.Load("Prefab/Common", "FormationCardSlot");

        for (int i = 0; i < mFormationSlotList.Length; ++i)
        {
            GameObject go = Instantiate(obj) as GameObject;
            RectTransform rectTransform = go.transform as RectTransform;
            // After reparenting, scale and anchored position are reset so the slot sits at its
            // parent's anchor with unit scale.
            rectTransform.SetParent(FormationSlotParents[i]);
            rectTransform.localScale = localScale;
            rectTransform.anchoredPosition = anchoredPosition;

            FormationCardSlot slot = go.GetComponent<FormationCardSlot>();

            slot.PositionNumber = i + 1;

            FormationInfo formationInfo = GetFormationInfo(slot.PositionNumber);
            CardInfo cardInfo;
            // A slot is shown only if the stored formation has an entry for its position and that
            // card is still in the bag. Otherwise it is hidden and inactive.
            if (formationInfo != null && Data.PlayerDataMgr.User.CardId2BagCardInfo.TryGetValue(formationInfo.CardId, out cardInfo))
            {
                slot.IsActive = true;
                slot.gameObject.SetActive(true);
                slot.Refresh(cardInfo);
            }
            else
            {
                slot.IsActive = false;
                slot.gameObject.SetActive(false);
            }

            // The leader is fixed by position, not by card, so whichever card sits at
            // leader_pack_number supplies the leader spell.
            slot.IsLeader = slot.PositionNumber == battleFormation.leader_pack_number;

            // 注册拖动上阵卡牌点击回调
            slot.ClickCallback = OnFormationSlotClick;

            // 注册拖动上阵卡牌事件,拖动点击同样点击效果
            DragFormationCard dragFormationCard = FormationSlotParents[i].gameObject.AddComponent<DragFormationCard>();
            // Drag and drop components go on the parent, which stays active when the slot object
            // is deactivated, so an empty position can still receive a drop.
            dragFormationCard.FormationSlot = slot;
            dragFormationCard.DragEndCallback = OnDragEnd;

            // 注册放下上阵卡牌事件
            DropFormationCard dropFormationCard = FormationSlotParents[i].gameObject.AddComponent<DropFormationCard>();
            // Uses the same 1-based number as the slot. OnDropFormationCard subtracts 1 to index
            // mFormationSlotList.
            dropFormationCard.PositionNumber = i + 1;
            dropFormationCard.DropFormationCardCallback = OnDropFormationCard;

            mFormationSlotList[i] = slot;
        }
    }

    private void BuildWaitCardSlot()
    {
        mWaitCardInfoList = common.Logic.SortFormationCard();
        mCellPrefab = ResourceManager.Load("Prefab/Common", "FormationWaitCardSlot");
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
        // The cell count is the candidate card count. Setting start lets Update begin building
        // cells.
        mScrollOptimizer.SetMaxCell(mWaitCardInfoList.Count);
        mScrollOptimizer.start = true;
    }

    /// <summary>
    /// 获取上阵卡牌信息
    /// </summary>
    /// <param name="positionNumber">上阵的站位ID</param>
    private FormationInfo GetFormationInfo(int positionNumber)
    {
        // Linear search of the stored formation that returns the first entry at that position, or
        // null when the position is empty.
        for (int i = 0; i < Data.PlayerDataMgr.User.ArenaInfo.DefenseFormation.Count; ++i)
        {
            FormationInfo info = Data.PlayerDataMgr.User.ArenaInfo.DefenseFormation[i];
            if (positionNumber == info.PositionNumber)
            {
                return info;
            }
        }

        return null;
    }

    /// <summary>
    /// 上阵卡牌刷新
    /// </summary>
    private void RefreshFormation()
    {
        // Repeats the load rule from BuildFormationSlot for every slot. IsLeader and the callbacks
        // set at build time are left unchanged.
        for (int i = 0; i < mFormationSlotList.Length; ++i)
        {
            FormationInfo info = GetFormationInfo(mFormationSlotList[i].PositionNumber);
            CardInfo cardInfo;
            if (info != null && Data.PlayerDataMgr.User.CardId2BagCardInfo.TryGetValue(info.CardId, out cardInfo))
            {
                mFormationSlotList[i].IsActive = true;
                mFormationSlotList[i].gameObject.SetActive(true);
                mFormationSlotList[i].Refresh(cardInfo);
            }
            else
            {
                mFormationSlotList[i].IsActive = false;
                mFormationSlotList[i].gameObject.SetActive(false);
            }
        }
    }

    private bool IsFormationEmpty()
    {
        // True when no slot is active, including when there are no slots at all.
        for (int i = 0; i < mFormationSlotList.Length; ++i)
        {
            if (mFormationSlotList[i].IsActive)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// 获取上阵的卡牌卡槽
    /// </summary>
    /// <returns>The formation slot.</returns>
    /// <param name="cardInfo">Card info.</param>
    private FormationCardSlot GetFormationCardSlot(CardInfo cardInfo)
    {
        foreach (FormationCardSlot slot in mFormationSlotList)
        {
            // Matches by card Id among active slots only, because an inactive slot can still hold
            // the card it showed earlier. Returns null when the card isn't in the formation.
            if (slot.IsActive && slot.CardInfo.Id == cardInfo.Id)
            {
                return slot;
            }
        }

        return null;
    }

    private FormationCardSlot GetFirstEmptyFormationSlot()
    {
        // Returns the lowest free position in slot order, so new cards fill position 1, then 2,
        // and so on. Returns null when the formation is full.
        foreach (FormationCardSlot slot in mFormationSlotList)
        {
            if (!slot.IsActive)
            {
                return slot;
            }
        }

        return null;
    }

    /// <summary>
    /// 上阵的卡牌是否满
    /// </summary>
    private bool IsFormationFull()
    {
        // True when no slot is inactive, which also holds when there are no slots.
        foreach (FormationCardSlot slot in mFormationSlotList)
        {
            if (!slot.IsActive)
            {
                return false;
            }
        }

        return true;
    }

    private CardInfo GetLeaderCard()
    {
        for (int i = 0; i < mFormationSlotList.Length; ++i)
        {
            // Returns null when the leader position is empty, even if other slots hold cards.
            if (mFormationSlotList[i].IsLeader && mFormationSlotList[i].IsActive)
            {
                CardInfo leaderCard = mFormationSlotList[i].CardInfo;
                return leaderCard;
            }
        }

        return null;
    }

    /// <summary>
    /// 队长技描述刷新
    /// </summary>
    private void RefreshLeaderSpellDesc()
    {
        bool showDuration = false;
        string dsec = null;

        CardInfo leaderCard = GetLeaderCard();
        if (leaderCard == null)
        {
            showDuration = false;
            dsec = DbcManager.GetUIText(UIText.text_no_buff);
        }
        else
        {
            Card card = DbcManager.GetCard(leaderCard.TemplateId);
            // An awakened card uses its awakened data, which can name a different leader spell.
            Card.Data cardData = leaderCard.Awakened ? card.awakened_data : card.normal_data;

            if (cardData.leader_spell_id > 0)
            {
                LeaderSpell leaderSpell = DbcManager.GetLeaderSpell(cardData.leader_spell_id);

                // Dungeon and guild-battle conditions hide the duration. Every other condition
                // shows it.
                switch (leaderSpell.condition)
                {
                    case commdef.LEADER_SPELL_CONDITION.L_DUNGEON:
                    case commdef.LEADER_SPELL_CONDITION.L_GUILD_BATTLE:
                        showDuration = false;
                        break;
                    default:
                        showDuration = true;
                        break;
                }
                // born_star_param is indexed by the card's born_star minus 1, so a 1-star card
                // reads element 0. The value is shown as a percent with at most one decimal.
                dsec = string.Format(DbcManager.GetGlobalText(leaderSpell.desc_lang_id), common.Logic.Percent(leaderSpell.born_star_param[card.born_star - 1], "0.#"));
            }
            else
            {
                showDuration = false;
                dsec = DbcManager.GetUIText(UIText.text_no_buff);
            }
        }

        LeaderSpellDescBar.Refresh(showDuration, dsec);
    }

    /// <summary>
    /// 上阵卡组是否有变化
    /// </summary>
    private bool IsFormationChanged()
    {
        int empty_num = 0;
        for (int i = 0; i < mFormationSlotList.Length; ++i)
        {
            if (mFormationSlotList[i].IsActive)
            {
                FormationInfo info = GetFormationInfo(mFormationSlotList[i].PositionNumber);
                if (info == null || mFormationSlotList[i].CardInfo.Id != info.CardId)
                {
                    return true;
                }
                empty_num++;
            }
        }

        return !(empty_num == Data.PlayerDataMgr.User.ArenaInfo.DefenseFormation.Count);
    }

    //****************************委托回调**************************//

    private void OnDragEnd(FormationCardSlot dragSlot)
    {
        // Takes the dragged card out of the formation. The wait cells are redrawn so its toggle
        // unchecks and locks clear, and the leader text is refreshed.
        dragSlot.IsActive = false;
        dragSlot.gameObject.SetActive(false);
        mScrollOptimizer.UpdateCell();
        RefreshLeaderSpellDesc();
        SeManager.Play(Data.PlayerDataMgr.Config.SeUIButton02);
    }

    /// <summary>
    /// 拖动到上阵卡牌上回调
    /// </summary>
    private void OnDropFormationCard(FormationCardSlot srcSlot, int dstRoundId, int dstPositionNumber)
    {
        // dstPositionNumber is 1-based, like PositionNumber.
        SeManager.Play(Data.PlayerDataMgr.Config.SeUIButton03);
        // 回到原位置
        if (dstPositionNumber == srcSlot.PositionNumber)
        {
            // The source slot object is reactivated here and in the swap branch, while IsActive is
            // left as it was.
            srcSlot.gameObject.SetActive(true);
            return;
        }

        // 进行位置转换
        CardInfo srcCardInfo = srcSlot.CardInfo;

        // Maps the 1-based position to its array index.
        FormationCardSlot dstSlot = mFormationSlotList[dstPositionNumber - 1];
        // Swap case. If position 1 holds A and position 3 holds B, dropping A on 3 leaves position
        // 1 with B and position 3 with A, and both stay active.
        if (dstSlot.IsActive)
        {
            CardInfo dstCardInfo = dstSlot.CardInfo;
            srcSlot.Refresh(dstCardInfo);
            srcSlot.gameObject.SetActive(true);
        }
        else
        {
            // Move case. The source becomes empty and the empty target becomes active, then it
            // receives the card below.
            srcSlot.IsActive = false;
            srcSlot.gameObject.SetActive(false);
            dstSlot.IsActive = true;
            dstSlot.gameObject.SetActive(true);
        }
        dstSlot.Refresh(srcCardInfo);

        // The wait cells are not redrawn because the set of cards is unchanged; only their
        // positions moved.
        RefreshLeaderSpellDesc();
    }

    /// <summary>
    /// 等待卡牌改变(新上阵/新下阵)
    /// </summary>
    private void OnWaitCardSlotChanged(bool value, object data)
    {
        CardInfo cardInfo = data as CardInfo;

        if (value)
        {
            // 查找一个空的上阵卡位置上阵
            FormationCardSlot dstSlot = GetFirstEmptyFormationSlot();

            // Relies on unchecked toggles being locked when the formation is full (set in
            // OnUpdateCell), since GetFirstEmptyFormationSlot returns null in that case.
            dstSlot.IsActive = true;
            dstSlot.gameObject.SetActive(true);
            dstSlot.Refresh(cardInfo);
        }
        else
        {
            // 下阵
            FormationCardSlot srcSlot = GetFormationCardSlot(cardInfo);
            if (null != srcSlot)
            {
                srcSlot.IsActive = false;
                srcSlot.gameObject.SetActive(false);
            }
        }

        // Every cell is redrawn because a change in fullness alters the locked state of every
        // unchecked card.
        mScrollOptimizer.UpdateCell();
        RefreshLeaderSpellDesc();
    }

    private void OnWaitCardSlotLocked(object data)
    {
        GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_formation_full));
    }

    /// <summary>
    /// 上阵卡牌被点击回调
    /// </summary>
    /// <param name="slot"></param>
    private void OnFormationSlotClick(FormationCardSlot slot)
    {
        // Tapping a formation slot removes its card. The same refreshes as in OnDragEnd then run.
        slot.IsActive = false;
        slot.gameObject.SetActive(false);
        mScrollOptimizer.UpdateCell();
        RefreshLeaderSpellDesc();
    }

    private void OnSettingCompleteClick()
    {
        // A defense needs at least one card, so an empty formation is rejected before anything is
        // sent.
        if (IsFormationEmpty())
        {
            GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_need_defense_one_card_at_least));
            return;
        }

        // 发送设置防守部队消息
        pb.arena.C_SET_DEFENSE req = new pb.arena.C_SET_DEFENSE();
        // Only active slots are sent, each with its 1-based position and card Id. The view is
        // reloaded only when S_SET_DEFENSE comes back.
        for (int i = 0; i < mFormationSlotList.Length; ++i)
        {
            if (mFormationSlotList[i].IsActive)
            {
                req.formation.Add(new pb.common.FormationInfo()
                    {
                        position_number = mFormationSlotList[i].PositionNumber,
                        card_id = mFormationSlotList[i].CardInfo.Id
                    });
            }
        }
        Session.SendMessage(OPCODE.ARENA_C_SET_DEFENSE, req);
    }
}
