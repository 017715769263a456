/*
 * Lets the player pick the target of a spell. On begin it reads the spell's target type, collects
 * every unit and gem slot that type allows, moves them onto the select-target layer and hooks
 * their click callbacks. A click sends a cast request with the spell id and the chosen unit id or
 * gem position, then moves the battle to its next action. OnStop puts gems and cards back into
 * their usual parents and hides the layer, so the two candidate lists filled in OnBegin must stay
 * intact until then. While auto fight is on, begin collects nothing and update switches to the
 * auto-battle procedure.
 */
using common;
using pb;
using pb.battle;
using System.Collections.Generic;
using UnityEngine;
using static Data;
using commdef;
using Debug = UnityEngine.Debugger;


namespace battle
{
    /// <summary>
    /// 卡牌目标选择
    /// </summary>
    public class BattleProcedureSelectTarget : BattleProcedure
    {
        /// <summary>
        /// Orders units by the SiblingIndex of the CardRuntimeConfig on each card's parent
        /// transform, lowest first. Units whose parent lacks that component, or whose indexes are
        /// equal, compare as 0, and List.Sort is not stable, so their relative order may change.
        /// </summary>
        private class UnitSortCompare : IComparer<Unit>
        {
            public UnitSortCompare() { }

            public int Compare(Unit unit1, Unit unit2)
            {
                // The parent is read while the card still sits in its formation slot, because
                // sorting happens before the reparenting loop in OnBegin.
                CardRuntimeConfig p1 = unit1.Card.transform.parent.GetComponent<CardRuntimeConfig>();
                CardRuntimeConfig p2 = unit2.Card.transform.parent.GetComponent<CardRuntimeConfig>();
                if (p1 != null && p2 != null)
                {
                    if (p1.SiblingIndex < p2.SiblingIndex)
                    {
                        return -1;
                    }
                    else if (p1.SiblingIndex > p2.SiblingIndex)
                    {
                        return 1;
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// Only matters when no candidate exists: true logs an error and stays in this procedure,
        /// false shows an alert or logs and returns to waiting.
        /// </summary>
        private bool mByActionData = false;
        /// <summary>
        /// Spell whose target_type drives both filters and whose id is sent back in the cast
        /// request.
        /// </summary>
        private int mSpellId = 0;
        // 所有可选择的卡牌
        private List<Unit> mUnitList = new List<Unit>();
        // 所有可选择的宝石
        private List<GemSlot> mGemList = new List<GemSlot>();

        public BattleProcedureSelectTarget(Battle battle, bool byActionData, int spellId)
            : base(battle)
        {
            mByActionData = byActionData;
            mSpellId = spellId;
        }

        protected override void OnBegin()
        {
            //服务器控制
            if(BattleDataMgr.IsAutoFight == false)
            {
                garravex.Spell cfg = DbcManager.GetSpell(mSpellId);
                Debug.LogFormat("====技能开始选择目标，Id：{0}，目标类型：{1}，TickCount：{2}", mSpellId, cfg.target_type, System.Environment.TickCount);

                // Every unit is offered, and SetUnitTarget keeps only those matching the target
                // type; matrix target types add no units.
                for (int i = 0; i < mBattle.UnitList.Count; ++i)
                {
                    SetUnitTarget(cfg.target_type, mBattle.UnitList[i]);
                }

                // 设置可选择的目标宝石，收集可选择的宝石
                GemSlot[,] gemArray = mBattle.BattleUI.GemArray;
                int size = mBattle.BattleUI.GemMatrixSize;
                // The loops run x outer and y inner but index the array as [y, x]; on the square
                // size×size matrix both indexes stay in range and every non-empty slot is visited
                // once.
                for (int x = 0; x < size; ++x)
                {
                    for (int y = 0; y < size; ++y)
                    {
                        GemSlot gem = gemArray[y, x];
                        if (null != gem)
                        {
                            SetGemTarget(cfg.target_type, gem);
                        }
                    }
                }
                // 重新布局场景层级，所有可交互的显示
                if (mUnitList.Count > 0 || mGemList.Count > 0)
                {
                    // 可选择单位排序
                    if (mUnitList.Count > 1)
                    {
                        // Sorting only matters with two or more units, and it must run before the
                        // cards are reparented below.
                        mUnitList.Sort(new UnitSortCompare());
                    }
                    // The layer is shown first; SetParent appends each transform as the layer's
                    // last child, so the sorted order becomes the stacking order on the layer.
                    mBattle.BattleUI.SelectTargetLayer.gameObject.SetActive(true);
                    for (int i = 0; i < mUnitList.Count; ++i)
                    {
                        mUnitList[i].Card.transform.SetParent(mBattle.BattleUI.SelectTargetLayer);
                        // From here a card click calls OnCardSlotClick with its unit.
                        mUnitList[i].Card.ClickCall = OnCardSlotClick;
                    }
                    for (int i = 0; i < mGemList.Count; ++i)
                    {
                        // From here a gem click calls OnGemSlotClick with its slot position.
                        mGemList[i].ClickCall = OnGemSlotClick;
                        mGemList[i].transform.SetParent(mBattle.BattleUI.SelectTargetLayer);
                    }
                }
                else
                {
                    // 没有可选择目标时的处理
                    if (mByActionData)
                    {
                        // 逻辑异常错误
                        Debug.LogError("ActionData InstructionSpellId没有可选择的目标");
                    }
                    else
                    {
                        // 不由服务器控制的处理
                        if (cfg.target_type == SPELL_TARGET_TYPE.ALLY_DEAD)
                        {
                            // 没有可复活卡牌
                            GameUI.Open(garravex.PanelId.alert, new object[] { DbcManager.GetUIText(garravex.UIText.alert_no_target_can_be_revived) });
                            // After the alert the procedure returns to waiting instead of keeping
                            // a selection open with nothing to click.
                            mBattle.SwitchProcedure(new BattleProcedureBattleWait(mBattle));
                        }
                        else
                        {
                            // Any other target type with no candidates, including types
                            // SetUnitTarget and SetGemTarget do not handle, is logged and also
                            // returns to waiting.
                            Debug.LogError("没有可选择的目标");
                            mBattle.SwitchProcedure(new BattleProcedureBattleWait(mBattle));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checked every frame, so enabling auto fight during selection hands control to the
        /// auto-battle procedure; if it was already on at begin, nothing was collected, so OnStop
        /// only hides the layer.
        /// </summary>
        protected override void OnUpdate()
        {
            //服务器控制
            if (BattleDataMgr.IsAutoFight==true)
            {
                mBattle.SwitchProcedure(new BattleProcedureAutoBattle(mBattle));
            }
        }

        protected override void OnStop()
        {
            // 恢复宝石位置
            for (int i = 0; i < mGemList.Count; ++i)
            {
                // Every collected gem goes back under GemParent, undoing the move onto the select
                // layer.
                mGemList[i].transform.SetParent(mBattle.BattleUI.GemParent);
            }
            // 恢复卡牌位置
            if (mUnitList.Count > 0)
            {
                // Formation slot arrays are only looked up when there are cards to restore.
                RectTransform[] allyRoots = mBattle.BattleUI.GetAllyCardParent(BattleDataMgr.AllyFormationType);
                RectTransform[] enemyRoots = mBattle.BattleUI.GetEnemyCardParent(BattleDataMgr.EnemyFormationType);
                for (int i = 0; i < mUnitList.Count; ++i)
                {
                    Unit unit = mUnitList[i];
                    // PositionNumber is 1-based and the side picks the array: an enemy at position
                    // 2 returns to enemyRoots[1].
                    unit.Card.transform.SetParent((unit.IsAlly ? allyRoots : enemyRoots)[unit.Attr.PositionNumber - 1]);
                    // 额外设置死亡卡牌隐藏
                    if (unit.IsDead)
                    {
                        // Dead allies listed for ALLY_DEAD or ALLY_INCLUDE_DEAD had
                        // card_translucency played; card_hide from time 0 on layer 0 replaces that
                        // look when they return to their slot.
                        unit.Card.AnimatorCtrl.Play("card_hide", 0, 0);
                    }
                }
            }
            mBattle.BattleUI.SelectTargetLayer.gameObject.SetActive(false);
        }

        #region Private Method
        // 设置卡牌目标
        private void SetUnitTarget(SPELL_TARGET_TYPE type, Unit unit)
        {
            // The five unit types split candidates by side and dead state, and ALLY_EXCEPT_SELF
            // also skips the current turn unit; any other type, including every matrix type, adds
            // nothing.
            switch (type)
            {
                case SPELL_TARGET_TYPE.ALLY_ALIVE:
                    if (!unit.IsDead && unit.IsAlly)
                    {
                        mUnitList.Add(unit);
                    }
                    break;
                case SPELL_TARGET_TYPE.ALLY_DEAD:
                    if (unit.IsDead && unit.IsAlly)
                    {
                        // Dead allies play card_translucency from its start while they are
                        // selectable.
                        unit.Card.AnimatorCtrl.Play("card_translucency", 0, 0);
                        mUnitList.Add(unit);
                    }
                    break;
                case SPELL_TARGET_TYPE.ALLY_INCLUDE_DEAD:
                    if (unit.IsAlly)
                    {
                        if (unit.IsDead)
                        {
                            // Only the dead allies change look here; living allies are added
                            // unchanged.
                            unit.Card.AnimatorCtrl.Play("card_translucency", 0, 0);
                        }
                        mUnitList.Add(unit);
                    }
                    break;
                // 不能选自己
                case SPELL_TARGET_TYPE.ALLY_EXCEPT_SELF:
                    // The unit whose turn it is gets excluded by comparing its UnitId with
                    // CurrentTurnUnitId.
                    if (!unit.IsDead && unit.IsAlly && unit.UnitData.UnitId != BattleDataMgr.CurrentTurnUnitId)
                    {
                        mUnitList.Add(unit);
                    }
                    break;
                case SPELL_TARGET_TYPE.ENEMY_ALIVE:
                    if (!unit.IsDead && !unit.IsAlly)
                    {
                        mUnitList.Add(unit);
                    }
                    break;
                default:
                    break;
            }
        }

        private void SetGemTarget(SPELL_TARGET_TYPE type, GemSlot gem)
        {
            // MATRIX_ANY_MANA and the MATRIX_MANA_EXCEPT types never accept SKULL, and the EXCEPT
            // types also reject their named colour; MATRIX_ANY_SLOT takes every slot and
            // MATRIX_SLOT types take only their exact mana. For example MATRIX_MANA_EXCEPT_FIRE
            // accepts a WATER gem but rejects FIRE and SKULL.
            switch (type)
            {
                case SPELL_TARGET_TYPE.MATRIX_ANY_MANA:
                    if (gem.ManaType != MANA.SKULL)
                    {
                        mGemList.Add(gem);
                    }
                    break;
                case SPELL_TARGET_TYPE.MATRIX_MANA_EXCEPT_LIGHT:
                    if (gem.ManaType != MANA.SKULL && gem.ManaType != MANA.LIGHT)
                    {
                        mGemList.Add(gem);
                    }
                    break;
                case SPELL_TARGET_TYPE.MATRIX_MANA_EXCEPT_DARK:
                    if (gem.ManaType != MANA.SKULL && gem.ManaType != MANA.DARK)
                    {
                        mGemList.Add(gem);
                    }
                    break;
                case SPELL_TARGET_TYPE.MATRIX_MANA_EXCEPT_FIRE:
                    if (gem.ManaType != MANA.SKULL && gem.ManaType != MANA.FIRE)
                    {
                        mGemList.Add(gem);
                    }
                    break;
                case SPELL_TARGET_TYPE.MATRIX_MANA_EXCEPT_WATER:
                    if (gem.ManaType != MANA.SKULL && gem.ManaType != MANA.WATER)
                    {
                        mGemList.Add(gem);
                    }
                    break;
                case SPELL_TARGET_TYPE.MATRIX_MANA_EXCEPT_WOOD:
                    if (gem.ManaType != MANA.SKULL && gem.ManaType != MANA.WOOD)
                    {
                        mGemList.Add(gem);
                    }
                    break;
                case SPELL_TARGET_TYPE.MATRIX_ANY_SLOT:
                    mGemList.Add(gem);
                    break;
                case SPELL_TARGET_TYPE.MATRIX_SLOT_SKULL:
                    if (gem.ManaType == MANA.SKULL)
                    {
                        mGemList.Add(gem);
                    }
                    break;
                case SPELL_TARGET_TYPE.MATRIX_SLOT_LIGHT:
                    if (gem.ManaType == MANA.LIGHT)
                    {
                        mGemList.Add(gem);
                    }
                    break;
                case SPELL_TARGET_TYPE.MATRIX_SLOT_DARK:
                    if (gem.ManaType == MANA.DARK)
                    {
                        mGemList.Add(gem);
                    }
                    break;
                case SPELL_TARGET_TYPE.MATRIX_SLOT_FIRE:
                    if (gem.ManaType == MANA.FIRE)
                    {
                        mGemList.Add(gem);
                    }
                    break;
                case SPELL_TARGET_TYPE.MATRIX_SLOT_WATER:
                    if (gem.ManaType == MANA.WATER)
                    {
                        mGemList.Add(gem);
                    }
                    break;
                case SPELL_TARGET_TYPE.MATRIX_SLOT_WOOD:
                    if (gem.ManaType == MANA.WOOD)
                    {
                        mGemList.Add(gem);
                    }
                    break;
                default:
                    break;
            }
        }

        // 选择目标的处理
        private void OnGemSlotClick(int position)
        {
            // The clicked slot's position travels as gem_position, tagged TARGET_GEM so only that
            // field describes the target.
            Session.SendMessage<C_CAST_SPELL>(OPCODE.BATTLE_C_CAST_SPELL,
                             new C_CAST_SPELL
                             {
                                 spell_id = mSpellId,
                                 target = new pb.battle.SpellTarget
                                 {
                                     type = TARGET_TYPE.TARGET_GEM,// 选择目标是宝石
                                     gem_position = position
                                 }
                             });
            
            // The request is sent first and the battle moves on at once; nothing here waits for a
            // server reply.
            mBattle.ExecuteNextBattleAction();
        }

        private void OnCardSlotClick(Unit unit)
        {
            // The chosen card is identified to the server by its unit id, tagged TARGET_UNIT.
            Session.SendMessage<C_CAST_SPELL>(OPCODE.BATTLE_C_CAST_SPELL,
                             new C_CAST_SPELL
                             {
                                 spell_id = mSpellId,
                                 target = new pb.battle.SpellTarget
                                 {
                                     type = TARGET_TYPE.TARGET_UNIT,// 选择目标是卡牌
                                     unit_id = unit.UnitData.UnitId
                                 }
                             });

            // As with gems, the next battle action starts right after sending, without waiting for
            // a reply.
            mBattle.ExecuteNextBattleAction();
        }
        #endregion
    }
}
