/*
 * Runs the pre-battle lineup screen: it lays out the player's formation slots from the battle-type
 * table, shows the enemy layout, and lists the player's own cards and guild aid cards in scrolling
 * lists. Toggling a list entry, dragging between slots or tapping a slot edits
 * mAllyFormationSlotList, and each edit re-binds the list cells and refreshes the leader-skill bar
 * and guide shine. A subclass calls the Build methods from OnBegin, which OnStart runs last, and
 * it builds the ally slots first because the other builders and every callback read mBattleType
 * and the slot array. Results leave through BuildFormationForEnterBattle, BuildFormationForSave or
 * BuildBattleFormation, and OnBattle runs only when at least one own card is placed.
 */
using commdef;
using common;
using garravex;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

/**
 * 上阵界面
 */
    public abstract class PanelFormation : PanelNormal
    {
        public Text PanelName;
        public Text SecondaryName;
        public Text DifficultyName;

        [Space]
        public FormationContainer FormationContainer;

        [Space]
        public ScrollRect CardWaitScroll;
        public UIGridLayoutGroup GridLayoutGroup;

        [Space]
        public ScrollRect AidCardWaitScroll;
        public UIGridLayoutGroup AidGridLayoutGroup;

        [Space]
        public Text AidInstruction;
        public Text CannotAidText;
        public Text NoAidText;

		public Digital CostDigital;

        [Space]
        public UIAnimationButton BattleBtn;
        public Text BattleBtnName;

        [Space]
        public Button CloseBtn;

        /// <summary>
        /// Sorts aid ids for the aid list. Unused aid cards come first, then higher star, higher
        /// level, awakened before not awakened, then higher template id. Each id is looked up in
        /// UserId2AidCard. Example: unused A with star 3 against used B with star 5 gives -1, so A
        /// comes first, because usage is checked before star.
        /// </summary>
        private class AidCardSortCompare : IComparer<long>
        {
            public int
            Compare(long aidId1, long aidId2)
            {
                AidCardInfo aidCardInfo1;
                Data.PlayerDataMgr.User.UserId2AidCard.TryGetValue(aidId1, out aidCardInfo1);
                AidCardInfo aidCardInfo2;
                Data.PlayerDataMgr.User.UserId2AidCard.TryGetValue(aidId2, out aidCardInfo2);

                // Usage status decides the order first, and the star, level and other checks are
                // reached only when both cards are used or both are unused.
                if (aidCardInfo1.IsUsed)
                {
                    if (!aidCardInfo2.IsUsed)
                    {
                        return 1;
                    }
                }
                else
                {
                    if (aidCardInfo2.IsUsed)
                    {
                        return -1;
                    }
                }

                // Returning -1 when the first card has more stars puts it earlier, so this gives
                // descending order. Example: star 5 against star 4 gives -1.
                if (aidCardInfo1.AidCard.Star > aidCardInfo2.AidCard.Star)
                {
                    return -1;
                }
                else if (aidCardInfo1.AidCard.Star < aidCardInfo2.AidCard.Star)
                {
                    return 1;
                }

                if (aidCardInfo1.AidCard.Level > aidCardInfo2.AidCard.Level)
                {
                    return -1;
                }
                else if (aidCardInfo1.AidCard.Level < aidCardInfo2.AidCard.Level)
                {
                    return 1;
                }

                if (aidCardInfo1.AidCard.Awakened && !aidCardInfo2.AidCard.Awakened)
                {
                    return -1;
                }
                else if (!aidCardInfo1.AidCard.Awakened && aidCardInfo2.AidCard.Awakened)
                {
                    return 1;
                }

                // Template id is the last tie-break, also descending. Fully equal cards return 0,
                // and List.Sort is unstable, so such cards have no fixed relative order.
                if (aidCardInfo1.AidCard.TemplateId > aidCardInfo2.AidCard.TemplateId)
                {
                    return -1;
                }
                else if (aidCardInfo1.AidCard.TemplateId < aidCardInfo2.AidCard.TemplateId)
                {
                    return 1;
                }

                return 0;
            }
        }
        /// <summary>
        /// Aid ids in the displayed order. BuildAidCardSlot appends to this list, and the index of
        /// each entry is the aid scroll cell index used by OnBuildAidCell and OnUpdateAidCell.
        /// </summary>
        private List<System.Int64> mAidIdList = new List<System.Int64>();

        /// <summary>
        /// The cell prefabs are loaded once in the Build methods and instantiated for each scroll
        /// cell that the optimizer asks for.
        /// </summary>
        private UnityEngine.Object mWaitCellPrefab;
        private UnityEngine.Object mAidCellPrefab;
        /// <summary>
        /// Guide-shine objects of whichever ally layout (4 or 5) BuildAllyFormationSlot chose.
        /// RefreshSlotShine indexes them with the same index as the slots.
        /// </summary>
        private GameObject[] mAllyCardGuideShine;

        /// <summary>
        /// Set in BuildAllyFormationSlot. It decides whether aid is offered, whether the leader
        /// buff applies, and the energy cost.
        /// </summary>
        private BATTLE_TYPE mBattleType;
        /// <summary>
        /// One slot per playable position, with length battle_card_max. Index i holds position
        /// number i + 1, which is why drop targets are found with dstPositionNumber - 1. An empty
        /// position is a slot with IsActive false and a hidden GameObject.
        /// </summary>
        private FormationCardSlot[] mAllyFormationSlotList;

        /// <summary>
        /// Own cards in the order given by Logic.SortFormationCard. The list index equals the wait
        /// cell index.
        /// </summary>
        private List<CardInfo> mWaitCardInfoList;
        /// <summary>
        /// Stays null until the matching Build method runs, so Update and AidScrollCellUpdate check
        /// for null before using it.
        /// </summary>
        private ScrollOptimizer1 mWaitScrollOptimizer;
        private ScrollOptimizer1 mAidScrollOptimizer;

        /// <summary>
        /// Subclass entry point. OnStart calls it after the texts, hidden prompts and button
        /// listeners are set up.
        /// </summary>
        protected abstract void
        OnBegin();

        /// <summary>
        /// Called after formation edits so the subclass can react, for example with cost display.
        /// </summary>
        protected abstract void
        OnFormationChanged();

        /// <summary>
        /// Called only through OnBattleClick, after it confirms that at least one own card is
        /// placed.
        /// </summary>
        protected abstract void
        OnBattle();

        protected abstract void
        OnCloseClick();

        //  Unity Lifecycle
        //
        private void
        Update()
        {
            // The scroll optimizers need a per-frame Update to recycle cells. Either can be null
            // when that list was not built, for example the aid list in arena battles.
            if (this.mWaitScrollOptimizer != null)
            {
                this.mWaitScrollOptimizer.Update();
            }

            if (this.mAidScrollOptimizer != null)
            {
                this.mAidScrollOptimizer.Update();
            }   
        }

        //  协议相应函数
        //
        protected override void
        OnStart()
        {
            // Button and prompt texts come from the UI text table keyed by UIText ids.
            this.BattleBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_fight);
            this.AidInstruction.text = DbcManager.GetUIText(garravex.UIText.text_battle_aid_instruction);
            this.CannotAidText.text = DbcManager.GetUIText(garravex.UIText.text_cannot_aid_by_guild_member);
            this.NoAidText.text = DbcManager.GetUIText(garravex.UIText.text_no_guild_member_aid);

            // All optional labels start hidden. BuildAllyFormationSlot later calls
            // RefreshAidPrompt, which shows at most one of the aid prompts.
            this.SecondaryName.gameObject.SetActive(false);
            this.DifficultyName.gameObject.SetActive(false);
            this.AidInstruction.gameObject.SetActive(false);
            this.CannotAidText.gameObject.SetActive(false);
            this.NoAidText.gameObject.SetActive(false);

            // The battle button goes through OnBattleClick so the own-card check runs before the
            // subclass's OnBattle.
            this.BattleBtn.onClick.AddListener(() => { this.OnBattleClick(); });
            this.CloseBtn.onClick.AddListener(() => { this.OnCloseClick(); });

            // Runs last so the subclass sees the labels and listeners already in place when it
            // builds slots.
            this.OnBegin();
        }

        //  公有成员函数
        //
        protected void
        BuildAllyFormationSlot(BATTLE_TYPE battleType, List<int> formation)
        {
            // Builds the ally slots for a battle type from a saved list of card ids, where entry i
            // belongs to position i + 1. Example: battle_card_max 3 uses the 4-card layout,
            // activates parents 0 to 2 with slots, hides parent 3, and leaves the slot array with
            // length 3.
            this.mBattleType = battleType;

            this.RefreshAidPrompt(battleType);

            RectTransform[] allyCardParent;
            BattleType battleTypeDBC = DbcManager.GetBattleType(battleType);
            // A battle allowing at most 4 cards uses the 4-slot layout, and anything larger uses
            // the 5-slot layout.
            if(battleTypeDBC.battle_card_max <= 4)
            {
                this.FormationContainer.Ally4CardContainer.SetActive(true);
                this.FormationContainer.Ally5CardContainer.SetActive(false);
                allyCardParent = this.FormationContainer.Ally4CardParent;
                this.mAllyCardGuideShine = this.FormationContainer.Ally4CardGuideShine;
            }
            else
            {
                this.FormationContainer.Ally4CardContainer.SetActive(false);
                this.FormationContainer.Ally5CardContainer.SetActive(true);
                allyCardParent = this.FormationContainer.Ally5CardParent;
                this.mAllyCardGuideShine = this.FormationContainer.Ally5CardGuideShine;
    
            }
            // The ally formation entry supplies the leader's position number, which marks one slot
            // as leader.
            BattleFormation formationDBC = DbcManager.GetBattleFormation(battleTypeDBC.ally_formation_type);

            this.mAllyFormationSlotList = new FormationCardSlot[battleTypeDBC.battle_card_max];

            Vector3 scaleVector3 = Vector3.one;
            Vector2 anchoredVector2 = Vector2.zero;
            // The prefab is loaded once outside the loop, and each position gets its own instance.
            UnityEngine.Object prefab = ResourceManager.Load("Prefab/Common", "FormationCardSlot");

            for (int i = 0; i < allyCardParent.Length; ++i)
            {
                if (i < battleTypeDBC.battle_card_max)
                {
                    allyCardParent[i].gameObject.SetActive(true);

                    GameObject go = Instantiate(prefab) as GameObject;
                    RectTransform slotTran = go.transform as RectTransform;
                    // Reparenting then resetting the scale and anchored position centres the slot
                    // inside its parent at unit scale.
                    slotTran.SetParent(allyCardParent[i]);
                    slotTran.localScale = scaleVector3;
                    slotTran.anchoredPosition = anchoredVector2;

                    FormationCardSlot slot = go.GetComponent<FormationCardSlot>();
                    // Position numbers are one-based. A slot is leader when its number equals
                    // leader_pack_number, for example 1 when that field is 1.
                    slot.PositionNumber = i + 1;
                    slot.IsLeader = slot.PositionNumber == formationDBC.leader_pack_number;
                    slot.ClickCallback = this.OnFormationSlotClick;

                    CardInfo cardInfo;
                    // A saved entry fills the slot only if the list exists, has that index, and
                    // the id is still in the bag. Example: saved [12, 0, 7] with card 12 owned and
                    // card 7 gone fills position 1 and leaves positions 2 and 3 empty.
                    if ((null != formation) && (i < formation.Count) && 
                        Data.PlayerDataMgr.User.CardId2BagCardInfo.TryGetValue(formation[i], out cardInfo))
                    {
                        slot.gameObject.SetActive(true);
                        slot.IsActive = true;
                        slot.Refresh(cardInfo, 0);
                    }
                    else
                    {
                        slot.IsActive = false;
                        slot.gameObject.SetActive(false);
                    }
                    
                    // Drag && Drop
                    //
                    DragFormationCard dragCom = allyCardParent[i].gameObject.AddComponent<DragFormationCard>();
                    // The drag and drop components sit on the slot's parent, not on the slot. Drag
                    // hands back the slot itself, while drop reports its one-based position number
                    // so OnDropFormationCard can find the target.
                    dragCom.FormationSlot = slot;
                    dragCom.DragEndCallback = this.OnDragEnd;

                    DropFormationCard dropCom = allyCardParent[i].gameObject.AddComponent<DropFormationCard>();
                    dropCom.PositionNumber = i + 1;
                    dropCom.DropFormationCardCallback = this.OnDropFormationCard;

                    this.mAllyFormationSlotList[i] = slot;
                }
                else
                {
                    allyCardParent[i].gameObject.SetActive(false);
                }
            }

            // Once every slot exists, the leader text, the subclass and the first-empty shine are
            // refreshed to match the loaded formation.
            this.RefreshLeaderSpellDesc();
            this.OnFormationChanged();
            this.RefreshSlotShine();
        }

        /// <summary>
        /// Hides every enemy container and then shows one chosen by formation type. For NORMAL_4
        /// and NORMAL_5 the container is chosen by monster count and monsters are placed in list
        /// order. Other types place each monster at NumberInPack - 1. Example: NORMAL_5 with 3
        /// monsters uses Enemy3 parents 0, 1 and 2, while SMALL_BOSS_3 puts a monster with
        /// NumberInPack 2 in parent 1.
        /// </summary>
        protected void
        BuildEnemySlot(FORMATION_TYPE formationType, List<MonsterFormationInfo> enemyList)
        {
            this.FormationContainer.Enemy1CardContainer.SetActive(false);
            this.FormationContainer.Enemy2CardContainer.SetActive(false);
            this.FormationContainer.Enemy3CardContainer.SetActive(false);
            this.FormationContainer.Enemy4CardContainer.SetActive(false);
            this.FormationContainer.Enemy4CardArenaContainer.SetActive(false);
            this.FormationContainer.Enemy5CardContainer.SetActive(false);
            this.FormationContainer.SmallBoss3CardContainer.SetActive(false);
            this.FormationContainer.SmallBoss5CardContainer.SetActive(false);
            this.FormationContainer.ThreeSmallBossInitOneContainer.SetActive(false);
            this.FormationContainer.DoubleBoss4CardContainer.SetActive(false);
            this.FormationContainer.BigBossWithTwoCrystalContainer.SetActive(false);
            this.FormationContainer.BigBossWithFivePuppetContainer.SetActive(false);

            // When this is true, a monster's NumberInPack is ignored and its list position picks
            // the parent. The variable-count layouts need this because their parent count matches
            // the monster count.
            bool ignoreIndex = false;

            // 添加怪物
            RectTransform[] enemyCardParent;
            switch (formationType)
            {
                case FORMATION_TYPE.SMALL_BOSS_3:
                    this.FormationContainer.SmallBoss3CardContainer.SetActive(true);
                    enemyCardParent = this.FormationContainer.SmallBoss3CardParent;
                    break;
                case FORMATION_TYPE.SMALL_BOSS_5:
                    this.FormationContainer.SmallBoss5CardContainer.SetActive(true);
                    enemyCardParent = this.FormationContainer.SmallBoss5CardParent;
                    break;
                case FORMATION_TYPE.DOUBLE_SMALL_BOSS_4:
                    this.FormationContainer.DoubleBoss4CardContainer.SetActive(true);
                    enemyCardParent = this.FormationContainer.DoubleBoss4CardParent;
                    break;
                case FORMATION_TYPE.THREE_SMALL_BOSS_INIT_ONE:
                    this.FormationContainer.ThreeSmallBossInitOneContainer.SetActive(true);
                    enemyCardParent = this.FormationContainer.ThreeSmallBossInitOneParent;
                    break;
                case FORMATION_TYPE.BIG_BOSS_WITH_TWO_CRYSTAL:
                    this.FormationContainer.BigBossWithTwoCrystalContainer.SetActive(true);
                    enemyCardParent = this.FormationContainer.BigBossWithTwoCrystalParent;
                    break;
                case FORMATION_TYPE.BIG_BOSS_WITH_PUPPET:
                    this.FormationContainer.BigBossWithFivePuppetContainer.SetActive(true);
                    enemyCardParent = this.FormationContainer.BigBossWithFivePuppetParent;
                    break;
                    
                case FORMATION_TYPE.NORMAL_4_ARENA:
                    this.FormationContainer.Enemy4CardArenaContainer.SetActive(true);
                    enemyCardParent = this.FormationContainer.Enemy4CardArenaParent;
                    break;
                case FORMATION_TYPE.NORMAL_4:
                case FORMATION_TYPE.NORMAL_5:
                    ignoreIndex = true;
                    // Counts 1 to 4 use the matching container. Any other count, including 0 or
                    // more than 4, uses the 5-card one. With 0 monsters the placement loop does
                    // nothing.
                    if(enemyList.Count == 1)
                    {
                        this.FormationContainer.Enemy1CardContainer.SetActive(true);
                        enemyCardParent = this.FormationContainer.Enemy1CardParent;
                    }
                    else if(enemyList.Count == 2)
                    {
                        this.FormationContainer.Enemy2CardContainer.SetActive(true);
                        enemyCardParent = this.FormationContainer.Enemy2CardParent;
                    }
                    else if(enemyList.Count == 3)
                    {
                        this.FormationContainer.Enemy3CardContainer.SetActive(true);
                        enemyCardParent = this.FormationContainer.Enemy3CardParent;
                    }
                    else if(enemyList.Count == 4)
                    {
                        this.FormationContainer.Enemy4CardContainer.SetActive(true);
                        enemyCardParent = this.FormationContainer.Enemy4CardParent;
                    }
                    else
                    {
                        this.FormationContainer.Enemy5CardContainer.SetActive(true);
                        enemyCardParent = this.FormationContainer.Enemy5CardParent;
                    }
                    break;
                // An unhandled formation type still gets the 5-card layout so the screen works,
                // and the omission is logged.
                default:
                    this.FormationContainer.Enemy5CardContainer.SetActive(true);
                    enemyCardParent = this.FormationContainer.Enemy5CardParent;
                    UnityEngine.Debugger.LogError("PanelFormation::BuildEnemySlot:遗漏的阵容类型：" + formationType);
                    break;
            }

            // The enemy formation entry is passed to every monster slot along with that monster's
            // info.
            BattleFormation dbcFormation = DbcManager.GetBattleFormation(formationType);

            Vector3 scaleVector3 = Vector3.one;
            Vector2 anchoredVector2 = Vector2.zero;
            UnityEngine.Object prefab = ResourceManager.Load("Prefab/Common", "FormationMonsterSlot");
            for (int i = 0; i < enemyList.Count; ++i)
            {
                int enemyParentIndex = ignoreIndex ? i : enemyList[i].NumberInPack - 1;
                // Skips monsters whose index has no parent instead of failing. Example:
                // NumberInPack 6 in a 5-parent layout gives index 5, which is logged and skipped.
                if(enemyParentIndex >= enemyCardParent.Length)
                {
                    UnityEngine.Debugger.LogError("PanelFormation::BuildEnemySlot:索引超出范围，战斗类型：" + this.mBattleType);
                    continue;
                }
                GameObject go = Instantiate(prefab) as GameObject;
                RectTransform slotTran = go.transform as RectTransform;
                slotTran.SetParent(enemyCardParent[enemyParentIndex]);
                slotTran.localScale = scaleVector3;
                slotTran.anchoredPosition = anchoredVector2;

                FormationMonsterSlot slot = go.GetComponent<FormationMonsterSlot>();
                slot.Refresh(dbcFormation, enemyList[i]);
            }
        }

        /// <summary>
        /// Fills the own-card list with a recycling scroll view whose maximum cell count equals the
        /// number of cards. Its cell update reads the ally slots, so BuildAllyFormationSlot must
        /// have run first.
        /// </summary>
        protected void
        BuildWaitCardSlot()
        {
            this.mWaitCardInfoList = Logic.SortFormationCard();

            this.mWaitCellPrefab = ResourceManager.Load("Prefab/Common", "FormationWaitCardSlot");

            this.mWaitScrollOptimizer = new ScrollOptimizer1(this.GridLayoutGroup, this.OnBuildWaitCell, this.OnUpdateWaitCell);
            this.mWaitScrollOptimizer.SetMaxCell(this.mWaitCardInfoList.Count);
            this.mWaitScrollOptimizer.start = true;
        }

        private GameObject
        OnBuildWaitCell(int index)
        {
            // Indexes past the end of the card list return null, so no cell is made for them.
            return (this.mWaitCardInfoList.Count > index) ? (Instantiate(this.mWaitCellPrefab) as GameObject) : null;
        }

        private void
        OnUpdateWaitCell(int index, ScrollCell cell)
        {
            // Binds a recycled cell to card index. A card that is in a slot shows on and unlocked
            // so it can be removed. A card that is not in a slot shows off and is locked while
            // every slot is filled. Example: with all 4 slots filled, every unplaced card is
            // locked and tapping it triggers OnWaitCardSlotLocked.
            if (this.mWaitCardInfoList.Count > index)
            {
                FormationWaitCardSlot slot = cell as FormationWaitCardSlot;
                slot.SlotId = index + 1;
                slot.Refresh(this.mWaitCardInfoList[index], false);

                // The old listeners come off before isOn and isLocked are set, so the state change
                // cannot reach a handler bound for a previous card. Re-adding afterwards also
                // keeps listeners from piling up across rebinds.
                slot.SlotToggle.onValueChanged.RemoveAllListeners();

                slot.SlotToggle.onLocked.RemoveAllListeners();

                FormationCardSlot formationCardSlot = this.GetFormationCardSlotByCardInfo(this.mWaitCardInfoList[index]);
                if (null == formationCardSlot)
                {
                    slot.SlotToggle.isOn = false;
                    slot.SlotToggle.isLocked = this.IsFormationFull();
                }
                else
                {
                    slot.SlotToggle.isOn = true;
                    slot.SlotToggle.isLocked = false;
                }

                // Add Listener
                slot.SlotToggle.onValueChanged.AddListener(this.OnWaitCardSlotChanged);
                slot.SlotToggle.onLocked.AddListener(this.OnWaitCardSlotLocked);
            }
        }

        /// <summary>
        /// Builds the aid list except for battle types where aid is off, which match the
        /// CannotAidText cases in RefreshAidPrompt. On an early return the aid optimizer stays
        /// null. This method reads mBattleType, so it runs after BuildAllyFormationSlot.
        /// </summary>
        protected void
        BuildAidCardSlot()
        {
            // 夺魂铁在NPC中不可助战
            if (this.mBattleType == BATTLE_TYPE.PVE_ARENA_DUEL || this.mBattleType == BATTLE_TYPE.PVE_ARENA_NPC || this.mBattleType == BATTLE_TYPE.PVE_ARENA_REVENGE || this.mBattleType == BATTLE_TYPE.PVE_GUILD_BATTLE || this.mBattleType == BATTLE_TYPE.PVE_WORLD_BOSS)
            {
                return;
            }

            Dictionary<long, AidCardInfo>.Enumerator dicEnum = Data.PlayerDataMgr.User.UserId2AidCard.GetEnumerator();
            while (dicEnum.MoveNext())
            {
                // Collects each aid card's AidId. The comparer and IsAidCardUsed look these ids up
                // as keys of the same dictionary.
                this.mAidIdList.Add(dicEnum.Current.Value.AidId);
            }

            // Sorting is only needed when there are at least two entries.
            if (this.mAidIdList.Count > 1)
            {
                this.mAidIdList.Sort(new AidCardSortCompare());
            }

            this.mAidCellPrefab = ResourceManager.Load("Prefab/Common", "FormationAidCardSlot");

            this.mAidScrollOptimizer = new ScrollOptimizer1(this.AidGridLayoutGroup, this.OnBuildAidCell, this.OnUpdateAidCell);
            this.mAidScrollOptimizer.SetMaxCell(this.mAidIdList.Count);
            this.mAidScrollOptimizer.start = true;
        }

        private GameObject OnBuildAidCell(int index)
        {
            // Indexes past the end of the aid list return null, so no cell is made for them.
            return (this.mAidIdList.Count > index) ? (Instantiate(this.mAidCellPrefab) as GameObject) : null;
        }

        private void OnUpdateAidCell(int index, ScrollCell cell)
        {
            // An unplaced aid card is locked if the formation is full, if that aid was already
            // used, or if any aid card is already in a slot. This lets the list place at most one
            // aid card. Example: aid A in slot 2 leaves A's cell on and unlocked, and B's cell
            // locked.
            if (this.mAidIdList.Count > index)
            {
                FormationAidCardSlot slot = cell as FormationAidCardSlot;
                slot.Refresh(this.mAidIdList[index]);

                // As in OnUpdateWaitCell, listeners are cleared before the toggle state is set and
                // are re-added afterwards.
                slot.SlotToggle.onValueChanged.RemoveAllListeners();

                slot.SlotToggle.onLocked.RemoveAllListeners();

                FormationCardSlot formationCardSlot = this.GetFormationCardSlotByAidId(this.mAidIdList[index]);
                if (null == formationCardSlot)
                {
                    slot.SlotToggle.isOn = false;
                    slot.SlotToggle.isLocked = this.IsFormationFull() || this.IsAidCardUsed(this.mAidIdList[index]) || this.IsAidCardInFormation();
                }
                else
                {
                    slot.SlotToggle.isOn = true;
                    slot.SlotToggle.isLocked = false;
                }

                // Add Listener
                slot.SlotToggle.onValueChanged.AddListener(this.OnAidCardSlotChanged);
                slot.SlotToggle.onLocked.AddListener(this.OnAidCardSlotLocked);
            }
        }

        protected List<MonsterFormationInfo>
        BuildEnemyFormationInfo(int monsterPackId)
        {
            // Builds enemies from a monster pack entry. Entries with template id 0 are empty
            // positions and are skipped. A level of 0 or less is logged, but the entry is still
            // added. The entry's number becomes NumberInPack.
            List<MonsterFormationInfo> enemyList = new List<MonsterFormationInfo>();

            MonsterPack monsterPackDBC = DbcManager.GetMonsterPack(monsterPackId);
            for (int i = 0; i < monsterPackDBC.monster.Length; ++i)
            {
                Monster monster = monsterPackDBC.monster[i];
                if (monster.template_id == 0)
                {
                    continue;
                }

                if(monster.level <= 0)
                {
                    UnityEngine.Debugger.LogErrorFormat("怪物包中怪物等级为0，怪物包Id：{0}，怪物索引：{1}", monsterPackId, (i + 1));
                }
                enemyList.Add(new MonsterFormationInfo()
                {
                    NumberInPack = monster.number,
                    TemplateId = monster.template_id,
                    Star = monster.star,
                    Awakened = monster.awakened,
                    Level = monster.level
                });
            }

            return enemyList;
        }

        protected List<MonsterFormationInfo>
        BuildEnemyFormationInfo(MonsterTower[] dbcMonsterList, int monsterStar, int monsterLevel)
        {
            // Builds tower enemies. The caller's monsterStar and monsterLevel apply to every
            // monster, and each entry supplies only position, template and awakened state.
            List<MonsterFormationInfo> enemyList = new List<MonsterFormationInfo>();

            for (int i = 0; i < dbcMonsterList.Length; ++i)
            {
                MonsterTower monster = dbcMonsterList[i];
                if (monster.template_id == 0)
                {
                    continue;
                }
                
                enemyList.Add(new MonsterFormationInfo()
                {
                    NumberInPack = monster.number,
                    TemplateId = monster.template_id,
                    Star = monsterStar,
                    Awakened = monster.awakened,
                    Level = monsterLevel
                });
            }

            return enemyList;
        }

        protected List<MonsterFormationInfo>
        BuildEnemyFormationInfo(List<pb.arena.EnemyCard> pbEnemyList)
        {
            // Builds arena enemies from protocol data. position_number becomes NumberInPack, and
            // template id 0 marks an empty position that is skipped.
            List<MonsterFormationInfo> enemyList = new List<MonsterFormationInfo>();

            for (int i = 0; i < pbEnemyList.Count; ++i)
            {
                pb.arena.EnemyCard enemyCard = pbEnemyList[i];
                if (enemyCard.template_id == 0)
                {
                    continue;
                }
                
                enemyList.Add(new MonsterFormationInfo()
                {
                    NumberInPack = enemyCard.position_number,
                    TemplateId = enemyCard.template_id,
                    Star = enemyCard.star,
                    Awakened = enemyCard.awakened,
                    Level = enemyCard.level
                });
            }

            return enemyList;
        }

        /// <summary>
        /// Only active slots are sent into battle. An aid slot holds the aid card's CardInfo, whose
        /// Id is 0; the aid itself goes by AidId.
        /// </summary>
        protected List<FormationInfo>
        BuildFormationForEnterBattle()
        {
            List<FormationInfo> formationList = new List<FormationInfo>();
            // Walks the slots in position order, so entries come out in ascending PositionNumber
            // with empty positions missing.
            for (int i = 0; i < this.mAllyFormationSlotList.Length; ++i)
            {
                if (false == this.mAllyFormationSlotList[i].IsActive)
                {
                    continue;
                }

				FormationInfo data = new FormationInfo() {
                    IsAid = this.mAllyFormationSlotList[i].IsAid,
                    PositionNumber = this.mAllyFormationSlotList[i].PositionNumber,
                    CardId = this.mAllyFormationSlotList[i].CardInfo.Id,
                    AidId = this.mAllyFormationSlotList[i].AidId
                };

				formationList.Add(data);
            }

            return formationList;
        }

        protected List<int>
        BuildFormationForSave()
        {
            // Builds one entry per slot, holding the card id or 0 when the slot is empty or holds
            // an aid card. Aid placements are therefore not saved. Example: [own 12, aid, empty]
            // gives [12, 0, 0], which BuildAllyFormationSlot reads back by index.
            List<int> formation = new List<int>();
            for (int i = 0; i < this.mAllyFormationSlotList.Length; ++i)
            {
                formation.Add((this.mAllyFormationSlotList[i].IsActive && !this.mAllyFormationSlotList[i].IsAid) ? this.mAllyFormationSlotList[i].CardInfo.Id : 0);
            }

            return formation;
        }

        protected void
        BuildBattleFormation(List<pb.common.FormationInfo> formation)
        {
            // Appends to the caller's list without clearing it. Aid slots send is_aid with
            // aid_user_id, own cards send card_id, and empty slots are left out.
            for (int i = 0; i < this.mAllyFormationSlotList.Length; ++i)
            {
                if (false == this.mAllyFormationSlotList[i].IsActive)
                {
                    continue;
                }

                pb.common.FormationInfo data;
                if(this.mAllyFormationSlotList[i].IsAid)
                {
                    data = new pb.common.FormationInfo()
                    {
                        is_aid = true,
                        position_number = this.mAllyFormationSlotList[i].PositionNumber,
                        aid_user_id = this.mAllyFormationSlotList[i].AidId
                    };
                }
                else
                {
                    data = new pb.common.FormationInfo()
                    {
                        position_number = this.mAllyFormationSlotList[i].PositionNumber,
                        card_id = this.mAllyFormationSlotList[i].CardInfo.Id
                    };
                }

                formation.Add(data);
            }
        }

        protected int
        GetTotalEnergyCost()
        {
            // Only chapter and dungeon battles cost energy. A dungeon costs 0 when
            // FreeMark.IsDungeonFree is set. Every other type costs 0.
            switch (this.mBattleType)
            {
                case BATTLE_TYPE.PVE_CHAPTER:
                    return this.ForamtionEnergyCost();
                case BATTLE_TYPE.PVE_DUNGEON:
                    return Data.PlayerDataMgr.User.FreeMark.IsDungeonFree ? 0 : this.ForamtionEnergyCost();
                default:
                    return 0;
            }
        }

        private void
        AidScrollCellUpdate()
        {
            // Null when the aid list was not built, so every caller can use this without knowing
            // the battle type.
            if (this.mAidScrollOptimizer != null)
            {
                this.mAidScrollOptimizer.UpdateCell();
            }
        }

        private void
        RefreshAidPrompt(BATTLE_TYPE battleType)
        {
            // 提示信息隐藏
            this.AidInstruction.gameObject.SetActive(false);
            this.CannotAidText.gameObject.SetActive(false);
            this.NoAidText.gameObject.SetActive(false);

            // Battle types that allow no aid show CannotAidText. Otherwise, a player without a
            // guild (Id 0) sees the instruction, and a guild member with no aid cards sees
            // NoAidText. Example: a guild member with 2 aid cards sees none of them.
            switch (battleType)
            {
                case BATTLE_TYPE.PVE_ARENA_NPC:
                case BATTLE_TYPE.PVE_ARENA_DUEL:
                case BATTLE_TYPE.PVE_ARENA_REVENGE:
                case BATTLE_TYPE.PVE_GUILD_BATTLE:
                case BATTLE_TYPE.PVE_WORLD_BOSS:
                    this.CannotAidText.gameObject.SetActive(true);
                    break;
                default:
                    if (Data.PlayerDataMgr.User.GuildInfo.Id == 0)
                    {
                        this.AidInstruction.gameObject.SetActive(true);
                    }
                    else if (Data.PlayerDataMgr.User.UserId2AidCard.Count == 0)
                    {
                        this.NoAidText.gameObject.SetActive(true);
                    }
                    break;
            }
        }

        private FormationCardSlot
        GetFormationCardSlotByCardInfo(CardInfo cardInfo)
        {
            // Matches only active own-card slots by card Id, so an aid slot never matches a bag
            // card.
            for (int i = 0; i < this.mAllyFormationSlotList.Length; ++i)
            {
                FormationCardSlot slot = this.mAllyFormationSlotList[i];
                if (slot.IsActive && !slot.IsAid && (slot.CardInfo.Id == cardInfo.Id))
                {
                    return slot;
                }
            }

            return null;
        }

        private FormationCardSlot
        GetFormationCardSlotByAidId(System.Int64 aidId)
        {
            // Matches only active aid slots by aid id. OnAidCardSlotChanged uses this to find what
            // to clear.
            for (int i = 0; i < this.mAllyFormationSlotList.Length; ++i)
            {
                FormationCardSlot slot = this.mAllyFormationSlotList[i];
                if (slot.IsActive && slot.IsAid && (slot.AidId == aidId))
                {
                    return slot;
                }
            }

            return null;
        }

        private FormationCardSlot
        GetFirstEmptyFormationSlot()
        {
            // Returns the lowest-position empty slot, or null when all are filled. New cards fill
            // positions from the front this way.
            for (int i = 0; i < this.mAllyFormationSlotList.Length; ++i)
            {
                FormationCardSlot slot = this.mAllyFormationSlotList[i];
                if (slot.IsActive == false)
                {
                    return slot;
                }
            }
            return null;
        }

        private bool
        IsFormationFull()
        {
            // True only when every slot is active. A zero-length slot array also reports full.
            for (int i = 0; i < this.mAllyFormationSlotList.Length; ++i)
            {
                if (this.mAllyFormationSlotList[i].IsActive == false)
                {
                    return false;
                }
            }
            return true;
        }

        private bool
        IsAidCardUsed(System.Int64 aidId)
        {
            // Reads the aid's IsUsed flag from the player's aid dictionary.
            AidCardInfo aidCardInfo;
            Data.PlayerDataMgr.User.UserId2AidCard.TryGetValue(aidId, out aidCardInfo);
            return aidCardInfo.IsUsed;
        }

        private bool
        IsAidCardInFormation()
        {
            // True if any active slot holds an aid card. This enforces the one-aid limit in cell
            // locking and alerts.
            for (int i = 0; i < this.mAllyFormationSlotList.Length; ++i)
            {
                if (this.mAllyFormationSlotList[i].IsActive && this.mAllyFormationSlotList[i].IsAid)
                {
                    return true;
                }
            }
            return false;
        }

        private CardInfo
        GetAllyLeaderCard()
        {
            // Returns the card in the leader slot only while that slot is active, so an empty
            // leader position gives null.
            for (int i = 0; i < this.mAllyFormationSlotList.Length; ++i)
            {
                if (this.mAllyFormationSlotList[i].IsLeader && this.mAllyFormationSlotList[i].IsActive)
                {
                    CardInfo cardInfo = this.mAllyFormationSlotList[i].CardInfo;
                    return cardInfo;
                }
            }

            return null;
        }

        private bool
        IsAnySelfCardInFormation()
        {
            // Battle requires at least one own card, so a formation holding only an aid card is
            // rejected.
            for (int i = 0; i < this.mAllyFormationSlotList.Length; ++i)
            {
                if (this.mAllyFormationSlotList[i].IsActive && !this.mAllyFormationSlotList[i].IsAid)
                {
                    return true;
                }
            }

            return false;
        }

        private void
        RefreshLeaderSpellDesc()
        {
            // Shows the leader card's skill text, taken from the awakened or normal card data,
            // along with whether it applies here. No leader card or no leader spell gives the
            // no-buff text with isBuff false.
            bool isBuff = false;
            String leaderSpellDesc = null;
            CardInfo cardInfo = this.GetAllyLeaderCard();
            if (null == cardInfo)
            {
                leaderSpellDesc = DbcManager.GetUIText(garravex.UIText.text_no_buff);
            }
            else
            {
                garravex.Card cardDBC = DbcManager.GetCard(cardInfo.TemplateId);
                garravex.Card.Data cardData = cardInfo.Awakened ? cardDBC.awakened_data : cardDBC.normal_data;
                if (cardData.leader_spell_id > 0)
                {
                    LeaderSpell leaderSpellDBC = DbcManager.GetLeaderSpell(cardData.leader_spell_id);

                    // BUFF是否生效判定
                    switch (leaderSpellDBC.condition)
                    {
                        case LEADER_SPELL_CONDITION.L_ARENA:
                            isBuff = (this.mBattleType == BATTLE_TYPE.PVE_ARENA_DUEL)
                                || (this.mBattleType == BATTLE_TYPE.PVE_ARENA_REVENGE)
                                || (BATTLE_TYPE.PVE_ARENA_NPC == this.mBattleType);
                            break;
                        case LEADER_SPELL_CONDITION.L_DUNGEON:
                            isBuff = (this.mBattleType == BATTLE_TYPE.PVE_DUNGEON) || (BATTLE_TYPE.PVE_SECRET == this.mBattleType);
                            break;
                        case LEADER_SPELL_CONDITION.L_GUILD_BATTLE:
                            isBuff = (BATTLE_TYPE.PVE_GUILD_BATTLE == this.mBattleType);
                            break;
                        default:
                            isBuff = true;
                            break;
                    }

                    // The spell's value is picked by the card's born star, so born_star 3 reads
                    // born_star_param[2]. It is formatted as a percent with the pattern "0.#" and
                    // inserted into the localized description.
                    leaderSpellDesc = String.Format(DbcManager.GetGlobalText(leaderSpellDBC.desc_lang_id), Logic.Percent(leaderSpellDBC.born_star_param[cardDBC.born_star - 1], "0.#"));
                }
                else
                {
                    leaderSpellDesc = DbcManager.GetUIText(garravex.UIText.text_no_buff);
                }
            }

            this.FormationContainer.LeaderSpellDescBar.Refresh(isBuff, leaderSpellDesc);
        }

        private void
        RefreshSlotShine()
        {
            // Lights only the first empty position to guide the next placement. Example: [on, off,
            // off] lights index 1 only, and a full formation lights none.
            int firstEmpty = -1;
            for (int i = 0; i < this.mAllyFormationSlotList.Length; ++i)
            {
                if(false == this.mAllyFormationSlotList[i].IsActive && firstEmpty == -1)
                {
                    firstEmpty = i;
                    this.mAllyCardGuideShine[i].SetActive(true);
                }
                else
                {
                    this.mAllyCardGuideShine[i].SetActive(false);
                }
            }
        }

        private int
        ForamtionEnergyCost()
        {
            // Adds the per-star energy of each own card's born star. Aid cards cost nothing.
            int energyCost = 0;
            for (int i = 0; i < this.mAllyFormationSlotList.Length; ++i)
            {
                if (this.mAllyFormationSlotList[i].IsActive && !this.mAllyFormationSlotList[i].IsAid)
                {
                    CardInfo cardInfo = this.mAllyFormationSlotList[i].CardInfo;

                    garravex.Card dCard = DbcManager.GetCard(cardInfo.TemplateId);
                    energyCost += DbcManager.GetCardEnergy(dCard.born_star);
                }
            }

            return energyCost;
        }

        //  回调
        //
        private void
        OnDragEnd(FormationCardSlot dragSlot)
        {
            // When a drag ends, the dragged slot is emptied, both lists are re-bound so their
            // toggles and locks match, and the leader text is updated.
            dragSlot.IsActive = false;
            dragSlot.gameObject.SetActive(false);

            this.mWaitScrollOptimizer.UpdateCell();
            this.AidScrollCellUpdate();
            this.RefreshLeaderSpellDesc();

			SeManager.Play(Data.PlayerDataMgr.Config.SeUIButton02);
        }

        private void
        OnDropFormationCard(FormationCardSlot srcSlot, System.Int32 dstRoundId, System.Int32 dstPositionNumber)
        {
			// The drop sound plays before any of the three outcomes.
			SeManager.Play(Data.PlayerDataMgr.Config.SeUIButton03);

            // Dropping on the slot's own position restores the card in place and plays its
            // animation.
            if (dstPositionNumber == srcSlot.PositionNumber)
            {
                srcSlot.gameObject.SetActive(true);
                srcSlot.PlayAnim();
            }
            else
            {
                // The source contents are captured before the source slot may be overwritten with
                // the target's card below.
                CardInfo srcCardInfo = srcSlot.CardInfo;
                System.Int64 srcAidId = srcSlot.AidId;

                // Position numbers are one-based, so position 3 is index 2.
                FormationCardSlot dstSlot = this.mAllyFormationSlotList[dstPositionNumber - 1];
                // An occupied target swaps cards, and an empty target moves the card. Example:
                // dragging A at position 1 onto B at position 3 gives B at 1 and A at 3, while
                // dropping onto an empty position 3 leaves position 1 empty.
                if (dstSlot.IsActive)
                {
                    CardInfo dstCardInfo = dstSlot.CardInfo;
                    System.Int64 dstAidId = dstSlot.AidId;

                    srcSlot.IsActive = true;
                    srcSlot.gameObject.SetActive(true);
                    srcSlot.Refresh(dstCardInfo, dstAidId);
                    srcSlot.PlayAnim();
                }
                else
                {
                    srcSlot.IsActive = false;
                    srcSlot.gameObject.SetActive(false);

                    dstSlot.IsActive = true;
                    dstSlot.gameObject.SetActive(true);
                }
                
                dstSlot.Refresh(srcCardInfo, srcAidId);
                dstSlot.PlayAnim();
                
                this.RefreshLeaderSpellDesc();
                this.OnFormationChanged();
                this.RefreshSlotShine();
            }
        }

        private void
        OnWaitCardSlotChanged(bool value, object data)
        {
            // The cell supplies its CardInfo. Turning it on fills the first empty slot, and
            // turning it off empties the slot that holds that card. A cell can only be turned on
            // while unlocked, and OnUpdateWaitCell unlocks unplaced cards only while a slot is
            // empty.
            CardInfo cardInfo = data as CardInfo;
            if (value)
            {
                FormationCardSlot emptySlot = this.GetFirstEmptyFormationSlot();

                emptySlot.IsActive = true;
                emptySlot.gameObject.SetActive(true);
                emptySlot.Refresh(cardInfo, 0);
                emptySlot.PlayAnim();
            }
            else
            {
                FormationCardSlot slot = this.GetFormationCardSlotByCardInfo(cardInfo);
                if (null != slot)
                {
                    slot.IsActive = false;
                    slot.gameObject.SetActive(false);
                }
            }

            // Both lists are re-bound because one change can lock or unlock other cells. For
            // example, filling the last slot locks every unplaced card and every aid card.
            this.mWaitScrollOptimizer.UpdateCell();
            this.AidScrollCellUpdate();

            this.RefreshLeaderSpellDesc();
            this.OnFormationChanged();
            this.RefreshSlotShine();
        }

        private void
        OnWaitCardSlotLocked(object data)
        {
            // Wait cells are locked only when the formation is full, so the full-formation alert
            // is the only message needed.
            GameUI.Open(garravex.PanelId.alert, new object[]
            {
                DbcManager.GetUIText(UIText.alert_formation_full)
            });
        }

        private void
        OnAidCardSlotChanged(bool value, object data)
        {
            // An aid cell reports its aid id as a boxed long. It is placed with no CardInfo, only
            // the id.
            System.Int64 aidId = (System.Int64)data;
            if (value)
            {
                FormationCardSlot emptySlot = this.GetFirstEmptyFormationSlot();

                emptySlot.IsActive = true;
                emptySlot.gameObject.SetActive(true);
                emptySlot.Refresh(null, aidId);
                emptySlot.PlayAnim();
            }
            else
            {
                FormationCardSlot slot = this.GetFormationCardSlotByAidId(aidId);
                if (null != slot)
                {
                    slot.IsActive = false;
                    slot.gameObject.SetActive(false);
                }
            }

            this.mWaitScrollOptimizer.UpdateCell();
            this.AidScrollCellUpdate();

            this.RefreshLeaderSpellDesc();
            this.OnFormationChanged();
            this.RefreshSlotShine();
        }

        private void
        OnAidCardSlotLocked(object data)
        {
            // Checks the lock reasons in the same order OnUpdateAidCell combines them and shows
            // the first that applies. Example: a used aid card with the formation full shows only
            // the full alert.
            if(this.IsFormationFull())
            { 
                GameUI.Open(garravex.PanelId.alert, new object[]
                {
                    DbcManager.GetUIText(UIText.alert_formation_full)
                });
                return;
            }

            if (this.IsAidCardUsed((System.Int64)data))
            {
                GameUI.Open(garravex.PanelId.alert, new object[]
                {
                    DbcManager.GetUIText(UIText.alert_card_has_been_used)
                });
                return;
            }

            if (this.IsAidCardInFormation())
            {
                GameUI.Open(garravex.PanelId.alert, new object[]
                {
                    DbcManager.GetUIText(UIText.alert_only_one_guild_member_card_can_be_used)
                });
                return;
            }
        }

        private void
        OnFormationSlotClick(FormationCardSlot slot)
        {
            // Tapping a placed card removes it from its position and re-binds both lists so its
            // toggle turns off.
            slot.IsActive = false;
            slot.gameObject.SetActive(false);

            this.mWaitScrollOptimizer.UpdateCell();
            this.AidScrollCellUpdate();

            this.RefreshLeaderSpellDesc();
            this.OnFormationChanged();
        }

        private void
        OnBattleClick()
        {
            // Shows an alert instead of starting the battle when no own card is placed.
            if (false == this.IsAnySelfCardInFormation())
            {
                GameUI.Open(garravex.PanelId.alert, new object[]
                {
                    DbcManager.GetUIText(UIText.alert_please_select_card_to_fight)
                });                
            }
            else
            {
                this.OnBattle();
            }
        }
    }
