/*
 * Runs one newbie-guide step by pairing a completer with an indicator: the completer detects that
 * the step is done, and the indicator shows or performs the guidance. Both are chosen from the
 * current StepData in the NewbieGuideData singleton: complete_type selects the completer and
 * guide_type selects the indicator. Start builds and starts both, then polls once at once. Update
 * forwards only to the completer, and End stops and drops both. Completion is not returned here;
 * it is reported through the NewbieCompleted global event raised by the completer.
 */
using UnityEngine;
using garravex;

public class NewbieGuideStepper
{
    /// <summary>
    /// Null when complete_type has no mapping; Update and End then skip it.
    /// </summary>
    private NewbieCompleter mCompleter;
    /// <summary>
    /// Null for guide_type nil or for an unmapped value. This class gives it no per-frame calls,
    /// only Start and End.
    /// </summary>
    private NewbieIndicator mIndicator;
    /// <summary>
    /// Both builders read StepData at this call, so step data must be in place first. A later
    /// StepData change does not rebuild them until Start runs again.
    /// </summary>
    public void Start()
    {
        // The completer starts before the indicator, so its subscriptions already exist when the
        // indicator opens or closes panels, loads scenes or changes battle pause state.
        mCompleter = BuildCompleter();
        if (mCompleter != null)
        {
            mCompleter.Start();
        }

        mIndicator = BuildIndicator();
        if (mIndicator != null)
        {
            mIndicator.Start();
        }

        // This immediate poll lets a polling completer whose condition already holds finish
        // without waiting a frame. For example, EnterCityScene completes here if the city is
        // already loaded.
        Update();
    }

    /// <summary>
    /// Only the completer is ticked. The indicators shown do their work in OnBegin and in event
    /// handlers, and the base OnUpdate is empty.
    /// </summary>
    public void Update()
    {
        if (mCompleter != null)
        {
            mCompleter.Update();
        }
    }

    /// <summary>
    /// Both references are cleared after ending, so a second call does nothing.
    /// </summary>
    public void End()
    {
        if (mCompleter != null)
        {
            mCompleter.End();
            // Clearing the field also stops Update from ticking an ended completer.
            mCompleter = null;
        }

        if (mIndicator != null)
        {
            mIndicator.End();
            mIndicator = null;
        }
    }

    #region Utility
    /// <summary>
    /// Maps complete_type to a completer. Dedicated types get their own class, grouped UI-action
    /// types share NewbieCompleterNormal, and an unknown type logs an error and returns null.
    /// </summary>
    private NewbieCompleter BuildCompleter()
    {
        switch (Singleton<NewbieGuideData>.Instance.StepData.complete_type)
        {
            // complete_panel_id names the panel whose close, or open in the next case, ends the
            // step.
            case NewbieGuideCompleteType.panel_close:
                {
                    return new NewbieCompleterPanelClose(Singleton<NewbieGuideData>.Instance.StepData.complete_panel_id);
                }
            case NewbieGuideCompleteType.panel_open:
                {
                    return new NewbieCompleterPanelOpen(Singleton<NewbieGuideData>.Instance.StepData.complete_panel_id);
                }
            // Each of these types is matched by NewbieCompleterNormal against the type arriving
            // with NewbieStepCompleted, so the type itself is passed on.
            case NewbieGuideCompleteType.summon_panel_scroll_selected:
            case NewbieGuideCompleteType.chapter_formation_panel_formation_slot:
            case NewbieGuideCompleteType.battle_again_chapter_panel_open:
            case NewbieGuideCompleteType.panel_table_open_table_id:
            case NewbieGuideCompleteType.card_panel_rune_table_rune_bag_open:
            case NewbieGuideCompleteType.card_panel_rune_table_bag_rune_detail_open:
            case NewbieGuideCompleteType.card_panel_rune_table_engraved_rune_detail_open:
            case NewbieGuideCompleteType.card_up_panel_card_selected:
            case NewbieGuideCompleteType.card_up_panel_material_selected:
            case NewbieGuideCompleteType.arena_panel_defense_set_table_defense_slot:
                {
                    return new NewbieCompleterNormal(Singleton<NewbieGuideData>.Instance.StepData.complete_type);
                }
            case NewbieGuideCompleteType.summon_succes:
                {
                    return new NewbieCompleterSummonSuccess();
                }
            case NewbieGuideCompleteType.engrave_success:
                {
                    return new NewbieCompleterEngraveSuccess();
                }
            // The _server variant waits for an OK server reply. The plain variant below completes
            // on the client RunePowerupSuccess event.
            case NewbieGuideCompleteType.bag_card_rune_up_success_server:
                {
                    return new NewbieCompleterBagCardRuneUpSuccessServer();
                }
            case NewbieGuideCompleteType.bag_card_rune_up_success:
                {
                    return new NewbieCompleterBagCardRuneUpSuccess();
                }
            case NewbieGuideCompleteType.card_up_success:
                {
                    return new NewbieCompleterCardUpSuccess();
                }
            case NewbieGuideCompleteType.arena_defense_set_success:
                {
                    return new NewbieCompleterArenaDefenseSetSuccess();
                }
            case NewbieGuideCompleteType.enter_battle_scene:
                {
                    return new NewbieCompleterEnterBattleScene();
                }
            case NewbieGuideCompleteType.enter_city_scene:
                {
                    return new NewbieCompleterEnterCityScene();
                }
            // The four enter_battle_procedure cases differ only in the procedure Type that the
            // completer expects from BattleProcedureStart.
            case NewbieGuideCompleteType.enter_battle_procedure_wait:
                {
                    return new NewbieCompleterBattleProcedure(typeof(battle.BattleProcedureBattleWait));
                }
            case NewbieGuideCompleteType.enter_battle_procedure_match_gem:
                {
                    return new NewbieCompleterBattleProcedure(typeof(battle.BattleProcedureMatchGem));
                }
            case NewbieGuideCompleteType.enter_battle_procedure_select_target:
                {
                    return new NewbieCompleterBattleProcedure(typeof(battle.BattleProcedureSelectTarget));
                }
            case NewbieGuideCompleteType.enter_battle_procedure_cast_spell:
                {
                    return new NewbieCompleterBattleProcedure(typeof(battle.BattleProcedureCastSpell));
                }
            // These two completers poll BattleDataMgr.IsProcedurePause each frame instead of
            // subscribing to an event.
            case NewbieGuideCompleteType.pause_battle_procedure_completed:
                {
                    return new NewbieCompleterPauseBattleProcedureCompleted();
                }
            case NewbieGuideCompleteType.continue_battle_procedure_completed:
                {
                    return new NewbieCompleterContinueBattleProcedureCompleted();
                }
            case NewbieGuideCompleteType.battle_win:
                {
                    return new NewbieCompleterBattleWin();
                }
            // The log carries the unmatched value, then control falls through to return null.
            default:
                {
                    Debugger.LogError("NewbieGuideCompleteType错误：" + Singleton<NewbieGuideData>.Instance.StepData.complete_type);
                    break;
                }
        }
        return null;
    }

    /// <summary>
    /// Maps guide_type to an indicator. nil returns null without a log, while an unmapped value
    /// logs an error and also returns null.
    /// </summary>
    private NewbieIndicator BuildIndicator()
    {
        switch (Singleton<NewbieGuideData>.Instance.StepData.guide_type)
        {
            case NewbieGuideType.nil:
                {
                    break;
                }
            // A dialog step always opens npc_dialog and passes guide_value_1 as its single
            // parameter; guide_panel_id is not used.
            case NewbieGuideType.dialog:
                {
                    return new NewbieIndicatorAutoOpenPanel(PanelId.npc_dialog, new object[] { Singleton<NewbieGuideData>.Instance.StepData.guide_value_1 });
                }
            case NewbieGuideType.auto_open_panel:
                {
                    return new NewbieIndicatorAutoOpenPanel(Singleton<NewbieGuideData>.Instance.StepData.guide_panel_id);
                }
            // This case and the two after it open guide_panel_id and differ only in the single
            // parameter: guide_new_area_type, guide_value_2 or complete_panel_table_id.
            case NewbieGuideType.auto_open_panel_param_new_area_type:
                {
                    return new NewbieIndicatorAutoOpenPanel(Singleton<NewbieGuideData>.Instance.StepData.guide_panel_id, new object[] { Singleton<NewbieGuideData>.Instance.StepData.guide_new_area_type });
                }
            case NewbieGuideType.auto_open_panel_param_arena_npc_id:
                {
                    return new NewbieIndicatorAutoOpenPanel(Singleton<NewbieGuideData>.Instance.StepData.guide_panel_id, new object[] { Singleton<NewbieGuideData>.Instance.StepData.guide_value_2 });
                }
            case NewbieGuideType.auto_open_panel_param_table_id:
                {
                    return new NewbieIndicatorAutoOpenPanel(Singleton<NewbieGuideData>.Instance.StepData.guide_panel_id, new object[] { Singleton<NewbieGuideData>.Instance.StepData.complete_panel_table_id });
                }
            // Closes guide_panel_id when the step starts.
            case NewbieGuideType.auto_close_panel:
                {
                    return new NewbieIndicatorAutoClosePanel(Singleton<NewbieGuideData>.Instance.StepData.guide_panel_id);
                }
            case NewbieGuideType.auto_enter_city:
                {
                    return new NewbieIndicatorAutoEnterCity();
                }
            // Every type listed here gets the same NewbieIndicatorNormal, which only shows the
            // guide mask at the newbie layer's start order; no step-specific value is passed to
            // it.
            case NewbieGuideType.main_btn:
            case NewbieGuideType.summon_list:
            case NewbieGuideType.summon_panel_summon_btn:
            case NewbieGuideType.summon_panel_close_btn:
            case NewbieGuideType.map_panel_chapter_btn:
            case NewbieGuideType.chapter_panel_battle_list:
            case NewbieGuideType.chapter_formation_panel_wait_slot:
            case NewbieGuideType.chapter_formation_panel_battle_btn:
            case NewbieGuideType.match_skull_gem:
            case NewbieGuideType.select_enemy_position:
            case NewbieGuideType.match_gem_4_link:
            case NewbieGuideType.select_ally_position:
            case NewbieGuideType.cast_panel_cast_btn:
            case NewbieGuideType.chapter_again_panel_city_btn:
            case NewbieGuideType.panel_table_toggle_table_id:
            case NewbieGuideType.card_panel_rune_table_set_slot:
            case NewbieGuideType.card_panel_rune_table_rune_bag_slot:
            case NewbieGuideType.card_panel_rune_table_bag_rune_detail_engrave_btn:
            case NewbieGuideType.rune_bind_panel_ok_btn:
            case NewbieGuideType.card_panel_rune_table_engrave_slot:
            case NewbieGuideType.card_panel_rune_table_engraved_rune_detail_engrave_btn:
            case NewbieGuideType.bag_card_engraved_rune_up_panel_up_btn:
            case NewbieGuideType.bag_card_engraved_rune_up_panel_close_btn:
            case NewbieGuideType.card_panel_close_btn:
            case NewbieGuideType.card_up_panel_bag_slot:
            case NewbieGuideType.card_up_panel_up_btn:
            case NewbieGuideType.card_up_panel_card_up_popup_ok_btn:
            case NewbieGuideType.card_up_panel_close_btn:
            case NewbieGuideType.map_panel_arena_btn:
            case NewbieGuideType.arena_panel_defense_table_wait_slot:
            case NewbieGuideType.arena_panel_defense_table_setting_btn:
            case NewbieGuideType.arena_panel_close_btn:
                {
                    return new NewbieIndicatorNormal();
                }
            // Sets the battle pause once BattleProcedureInitCompleted starts. A
            // pause_battle_procedure_completed completer would then see it through
            // IsProcedurePause.
            case NewbieGuideType.auto_pause_battle_procedure_init_completed:
                {
                    return new NewbieIndicatorAutoPauseBattleProcedure(typeof(battle.BattleProcedureInitCompleted));
                }
            case NewbieGuideType.auto_continue_battle_procedure:
                {
                    return new NewbieIndicatorAutoContinueBattleProcedure();
                }
            // This indicator's OnBegin does nothing.
            case NewbieGuideType.auto_set_gameobject_active:
                {
                    return new NewbieIndicatorNoIndicator();
                }
            // As in BuildCompleter, the log names the bad value and the method returns null.
            default:
                {
                    Debugger.LogError("NewbieGuideType错误：" + Singleton<NewbieGuideData>.Instance.StepData.guide_type);
                    break;
                }
        }
        return null;
    }
    #endregion
}
