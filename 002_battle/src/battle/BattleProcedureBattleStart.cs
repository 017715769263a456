/*
 * Prepares a battle before play starts. It loads the shared battle_config prefab into
 * Data.BattleDataMgr.Config and collects one spell config for each spell id and card school used
 * by any unit in any round. It then sets up the gem board UI according to the battle type. OnBegin
 * runs these steps and records whether the battle config loaded. OnUpdate moves on only while that
 * flag is true, either to the world boss start procedure or to the next battle action. OnStop
 * stamps the battle start time, so that time marks the end of this setup, not its beginning.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace battle
{
    /// <summary>
    /// The constructor hands the battle to the base class. Every method here goes through the base
    /// class's mBattle field to reach the UI and to switch procedures.
    /// </summary>
    public class BattleProcedureBattleStart : BattleProcedure
    {
        /// <summary>
        /// Set only once, in OnBegin, from BuildBattleConfig's result. While it is false, OnUpdate
        /// does nothing, so a failed config load leaves the battle waiting in this procedure.
        /// </summary>
        private bool mReady = false;

        public BattleProcedureBattleStart(Battle battle) : base(battle)
        {
        }

        protected override void OnBegin()
        {
            // BuildSpellConfig runs even when the battle config failed, because spell configs come
            // from their own prefabs and do not read Config.
            mReady = BuildBattleConfig();
            BuildSpellConfig();

            // 构建宝石网格
            mBattle.BattleUI.GemMatrixSize = 7;
            // The 7x7 gem and cell sizes are picked to match the matrix size set just above. Both
            // arrays below are sized from GemMatrixSize, so that value must be set before they are
            // allocated.
            mBattle.BattleUI.GemSize = mBattle.BattleUI.GemSize7x7;
            mBattle.BattleUI.GemGridSize = mBattle.BattleUI.GemGridSize7x7;
            // Both arrays are allocated for every battle type. For world boss battles BuildGemGrid
            // is not called, so GridArray keeps only null entries there.
            mBattle.BattleUI.GridArray = new Transform[mBattle.BattleUI.GemMatrixSize, mBattle.BattleUI.GemMatrixSize];
            mBattle.BattleUI.GemArray = new GemSlot[mBattle.BattleUI.GemMatrixSize, mBattle.BattleUI.GemMatrixSize];

            // 初始隐藏跳过战斗按钮
            mBattle.BattleUI.SkipBtn.gameObject.SetActive(false);

            // There are three layouts. Arena and guild battles show the board with auto fight off.
            // World boss battles hide the board. All other types show the board and may restore
            // auto fight.
            switch (Data.BattleDataMgr.Data.BattleType)
            {
                // These four types use the saved speed multiplier but always start with auto fight
                // off, whatever the saved auto fight preference is.
                case commdef.BATTLE_TYPE.PVE_ARENA_NPC:
                case commdef.BATTLE_TYPE.PVE_ARENA_DUEL:
                case commdef.BATTLE_TYPE.PVE_ARENA_REVENGE:
                case commdef.BATTLE_TYPE.PVE_GUILD_BATTLE:
                    mBattle.BattleUI.GemBoardBg.gameObject.SetActive(true);
                    mBattle.BattleUI.SettingBtnLayout.SetActive(true);
                    mBattle.BattleUI.MovieMaskLayer.SetActive(false);
                    Data.BattleDataMgr.SpeedMultiplier = GamePrefs.GetBattleSpeedMultiplier();
                    mBattle.BattleUI.AutoToggle.isOn = false;
                    BuildGemGrid();
                    break;
                // World boss battles show the movie mask instead of the board and settings. The
                // speed is forced to 1, auto fight is off, and no grid cells are created.
                case commdef.BATTLE_TYPE.PVE_WORLD_BOSS:
                    mBattle.BattleUI.GemBoardBg.gameObject.SetActive(false);
                    mBattle.BattleUI.SettingBtnLayout.SetActive(false);
                    mBattle.BattleUI.MovieMaskLayer.SetActive(true);
                    Data.BattleDataMgr.SpeedMultiplier = 1;
                    mBattle.BattleUI.AutoToggle.isOn = false;
                    break;
                // For every other battle type the saved speed and the saved auto fight preference
                // apply, and the grid cells are built.
                default:
                    mBattle.BattleUI.GemBoardBg.gameObject.SetActive(true);
                    mBattle.BattleUI.SettingBtnLayout.SetActive(true);
                    mBattle.BattleUI.MovieMaskLayer.SetActive(false);
                    Data.BattleDataMgr.SpeedMultiplier = GamePrefs.GetBattleSpeedMultiplier();
                    // For a newbie battle the result is false whatever the preference. For other
                    // battles it is the saved preference, for example true when auto fight was
                    // left on last time.
                    mBattle.BattleUI.AutoToggle.isOn = !Data.BattleDataMgr.Data.IsNewbieBattle && GamePrefs.GetBattleAutoFight();
                    BuildGemGrid();
                    break;
            }

            // The sprite name ends with the multiplier chosen in the switch. For example, a
            // multiplier of 2 loads battle_speed_button_state_2, and a world boss battle always
            // gets state 1.
            mBattle.BattleUI.SpeedBtn.image.sprite = common.Logic.LoadSprite("Prefab/Icon/Battle", "battle_speed_button_state_" + Data.BattleDataMgr.SpeedMultiplier);
            // Copied from the toggle after the switch, so the data flag always matches what the UI
            // shows.
            Data.BattleDataMgr.IsAutoFight = mBattle.BattleUI.AutoToggle.isOn;
        }

        protected override void OnStop()
        {
            // The time comes from PlayerDataMgr.GetUtcNow when this procedure stops, after setup
            // and the first transition.
            Data.BattleDataMgr.BattleStartTime = Data.PlayerDataMgr.GetUtcNow();
        }

        protected override void OnUpdate()
        {
            // Nothing happens while the battle config failed to load, so the battle cannot proceed
            // without Config.
            if (mReady)
            {
                // World boss battles go through their own start procedure. Every other type goes
                // straight to the battle's next action.
                if (Data.BattleDataMgr.Data.BattleType == commdef.BATTLE_TYPE.PVE_WORLD_BOSS)
                {
                    mBattle.SwitchProcedure(new BattleProcedureWorldBossStart(mBattle));
                }
                else
                {
                    mBattle.ExecuteNextBattleAction();
                }
            }
        }

        /// <summary>
        /// Turns a list of absolute start frames into gaps between them, with the first entry kept
        /// as is. For example, length 3 with {5, 12, 20} gives {5, 7, 8}.
        /// </summary>
        private int[] GetIntervalFrame(int length, int[] startFrame)
        {
            // A short list is only logged. The loop below stops early and leaves the remaining
            // entries at zero.
            if (startFrame.Length < length)
            {
                Debugger.LogError("开始帧数列表长度不足，应为：" + length);
            }

            int[] intervalFrameArray = new int[length];
            for (int i = 0; i < length; i++)
            {
                // Guards the reads from startFrame. For example, length 3 with {5, 12} returns {5,
                // 7, 0}.
                if (i >= startFrame.Length)
                {
                    break;
                }

                if (i == 0)
                {
                    intervalFrameArray[i] = startFrame[i];
                }
                else
                {
                    intervalFrameArray[i] = startFrame[i] - startFrame[i - 1];
                    // A start frame that is not later than the previous one gives a zero or
                    // negative gap. It is logged, and the gap is still stored.
                    if (intervalFrameArray[i] <= 0)
                    {
                        Debugger.LogError("开始帧数小于或等于上一开始帧数，索引：" + i);
                    }
                }
            }

            return intervalFrameArray;
        }

        /// <summary>
        /// Copies exactly length entries from the configured start frames. Extra entries are
        /// dropped, so length 2 with {3, 6, 9} gives {3, 6}. Missing entries stay zero, so length 3
        /// with {4, 10} gives {4, 10, 0} after an error log.
        /// </summary>
        private int[] GetStartFrame(int length, int[] startFrame)
        {
            if (startFrame.Length < length)
            {
                Debugger.LogError("开始帧数列表长度不足，应为：" + length);
            }

            int[] allFrameArray = new int[length];
            for (int i = 0; i < length; i++)
            {
                if (i >= startFrame.Length)
                {
                    break;
                }

                allFrameArray[i] = startFrame[i];
                // Start frames are expected to rise strictly. A value that breaks this is logged
                // but kept in the result.
                if (i > 0 && startFrame[i] <= startFrame[i - 1])
                {
                    Debugger.LogError("开始帧数小于或等于上一开始帧数，索引：" + i);
                }
            }

            return allFrameArray;
        }

        /// <summary>
        /// Fills Data.BattleDataMgr.Config from the battle_config prefab and returns whether it
        /// succeeded. On either failure below, it returns false before assigning anything, so
        /// Config keeps whatever it held before.
        /// </summary>
        private bool BuildBattleConfig()
        {
            // The as cast yields null when the loaded object is not a GameObject, so that case
            // falls into the same failure branch as a missing resource.
            var configObj = ResourceManager.Load("Prefab/Battle/Config", "battle_config") as GameObject;
            if (null == configObj)
            {
                Debugger.LogError("战斗配置加载失败，预制体：battle_config");
                return false;
            }

            // The prefab must carry a battle_config component. All values below are read from that
            // component.
            var configScript = configObj.GetComponent<battle_config>();
            if (null == configScript)
            {
                Debugger.LogError("战斗配置脚本缺失，预制体：battle_config");
                return false;
            }

            // Keys 1 to 8 are shot counts. Key n maps to an array of exactly n start frames. Key 1
            // wraps a single configured int, while keys 2 to 8 go through GetStartFrame, which
            // pads with zeros or truncates to n.
            var times2MissileShootStartFrame = new Dictionary<int, int[]>
            {
                { 1, new int[] { configScript.missile_1_shoot_start_frame } },
                { 2, GetStartFrame(2, configScript.missile_2_shoot_start_frame) },
                { 3, GetStartFrame(3, configScript.missile_3_shoot_start_frame) },
                { 4, GetStartFrame(4, configScript.missile_4_shoot_start_frame) },
                { 5, GetStartFrame(5, configScript.missile_5_shoot_start_frame) },
                { 6, GetStartFrame(6, configScript.missile_6_shoot_start_frame) },
                { 7, GetStartFrame(7, configScript.missile_7_shoot_start_frame) },
                { 8, GetStartFrame(8, configScript.missile_8_shoot_start_frame) },
            };

            // Same per-count layout as the missile table, here for hit start frames on the allied
            // side.
            var times2AllyHitStartFrame = new Dictionary<int, int[]>
            {
                { 1, new int[] { configScript.ally_1_shoot_hit_start_frame } },
                { 2, GetStartFrame(2, configScript.ally_2_shoot_hit_start_frame) },
                { 3, GetStartFrame(3, configScript.ally_3_shoot_hit_start_frame) },
                { 4, GetStartFrame(4, configScript.ally_4_shoot_hit_start_frame) },
                { 5, GetStartFrame(5, configScript.ally_5_shoot_hit_start_frame) },
                { 6, GetStartFrame(6, configScript.ally_6_shoot_hit_start_frame) },
                { 7, GetStartFrame(7, configScript.ally_7_shoot_hit_start_frame) },
                { 8, GetStartFrame(8, configScript.ally_8_shoot_hit_start_frame) },
            };

            // Same per-count layout again, for hit start frames at the enemy center.
            var times2EnemyCenterHitStartFrame = new Dictionary<int, int[]>
            {
                { 1, new int[] { configScript.enemy_center_1_shoot_hit_start_frame } },
                { 2, GetStartFrame(2, configScript.enemy_center_2_shoot_hit_start_frame) },
                { 3, GetStartFrame(3, configScript.enemy_center_3_shoot_hit_start_frame) },
                { 4, GetStartFrame(4, configScript.enemy_center_4_shoot_hit_start_frame) },
                { 5, GetStartFrame(5, configScript.enemy_center_5_shoot_hit_start_frame) },
                { 6, GetStartFrame(6, configScript.enemy_center_6_shoot_hit_start_frame) },
                { 7, GetStartFrame(7, configScript.enemy_center_7_shoot_hit_start_frame) },
                { 8, GetStartFrame(8, configScript.enemy_center_8_shoot_hit_start_frame) },
            };

            // The match effects include SKULL alongside the five coloured mana types.
            var manaType2MatchEffect = new Dictionary<commdef.MANA, GameObject>
            {
                { commdef.MANA.FIRE, configScript.effect_gem_match_fire },
                { commdef.MANA.WATER, configScript.effect_gem_match_water },
                { commdef.MANA.WOOD, configScript.effect_gem_match_wood },
                { commdef.MANA.LIGHT, configScript.effect_gem_match_light },
                { commdef.MANA.DARK, configScript.effect_gem_match_dark },
                { commdef.MANA.SKULL, configScript.effect_gem_match_skull },
            };

            // The flight and absorb tables hold only the five coloured mana types. A SKULL lookup
            // finds no key here: TryGetValue returns false, and the indexer throws
            // KeyNotFoundException.
            var manaType2FlightEffect = new Dictionary<commdef.MANA, GameObject>
            {
                { commdef.MANA.FIRE, configScript.effect_mana_flight_fire },
                { commdef.MANA.WATER, configScript.effect_mana_flight_water },
                { commdef.MANA.WOOD, configScript.effect_mana_flight_wood },
                { commdef.MANA.LIGHT, configScript.effect_mana_flight_light },
                { commdef.MANA.DARK, configScript.effect_mana_flight_dark },
            };

            var manaType2AbsorbEffect = new Dictionary<commdef.MANA, GameObject>
            {
                { commdef.MANA.FIRE, configScript.effect_mana_absorb_fire },
                { commdef.MANA.WATER, configScript.effect_mana_absorb_water },
                { commdef.MANA.WOOD, configScript.effect_mana_absorb_wood },
                { commdef.MANA.LIGHT, configScript.effect_mana_absorb_light },
                { commdef.MANA.DARK, configScript.effect_mana_absorb_dark },
            };

            // Only these four resource types have loot flutter effects.
            var resourceType2KilledLoot = new Dictionary<commdef.GAME_RESOURCE_TYPE, GameObject>
            {
                { commdef.GAME_RESOURCE_TYPE.GR_GOLD, configScript.flutter_effect_killed_loot_gold },
                { commdef.GAME_RESOURCE_TYPE.GR_DIAMOND, configScript.flutter_effect_killed_loot_diamond },
                { commdef.GAME_RESOURCE_TYPE.GR_ENERGY, configScript.flutter_effect_killed_loot_energy },
                { commdef.GAME_RESOURCE_TYPE.GR_TICKET, configScript.flutter_effect_killed_loot_ticket },
            };

            // The gem icons cover all six gem types, SKULL included, matching the match effect
            // table.
            var manaType2GemIcon = new Dictionary<commdef.MANA, Sprite>
            {
                { commdef.MANA.FIRE, configScript.icon_gem_fire },
                { commdef.MANA.WATER, configScript.icon_gem_water },
                { commdef.MANA.WOOD, configScript.icon_gem_wood },
                { commdef.MANA.LIGHT, configScript.icon_gem_light },
                { commdef.MANA.DARK, configScript.icon_gem_dark },
                { commdef.MANA.SKULL, configScript.icon_gem_skull },
            };

            // Config is replaced with a new object each time. Scalar settings, assets and the
            // lookup tables built above are assigned straight from the component.
            // BattleSpeedMultiplier is the only field passed through Utility.CopyArray.
            Data.BattleDataMgr.Config = new BattleConfig
            {
                // 表现设置
                BattleSpeedMultiplier = Utility.CopyArray(configScript.battle_speed_multiplier),
                CardTurnStartOutSpeed = configScript.card_turn_start_out_speed,
                CardTurnStartOutDistance = configScript.card_turn_start_out_distance,

                // 宝石相关
                GemMatchRemindFrameInterval = configScript.gem_match_remind_frame_interval,
                GemMatchRemindLoopTimes = configScript.gem_match_remind_loop_times,
                IdleFrameBeforeGemExchange = configScript.idle_frame_before_gem_exchange,
                GemExchangeSpeed = configScript.gem_exchange_speed,
                GemFallSpeed = configScript.gem_fall_speed,
                GemFallFrameInterval = configScript.gem_fall_frame_interval,

                // 法力流动相关
                ManaFlightSpeed = configScript.mana_flight_speed,
                ManaFlightSpeedIncrement = configScript.mana_flight_speed_increment,
                ManaFlightBezierDistancePercent = configScript.mana_flight_bezier_distance_percent,
                ManaTakeOffAngle = configScript.mana_take_off_angle,
                IdleFrameBeforeManaContinueFlight = configScript.idle_frame_before_mana_continue_flight,

                // 飘字相关
                DefaultFlutterFrameInterval = configScript.default_flutter_frame_interval,
                BuffFlutterFrameInterval = configScript.buff_flutter_frame_interval,
                BombFlutterFrameInterval = configScript.bomb_flutter_frame_interval,
                KilledLootFlutterFrameInterval = configScript.killed_loot_flutter_frame_interval,
                KilledLootFlutterIdleFrame = configScript.killed_loot_flutter_idle_frame,

                // 卡牌状态变化
                CardStrikeChargeSpeed = configScript.card_strike_charge_speed,
                CardStrikeChargeDistance = configScript.card_strike_charge_distance,
                CardStrikeChargeIdleFrame = configScript.card_strike_charge_idle_frame,
                CardStrikeFlightSpeedIncrement = configScript.card_strike_flight_speed_increment,
                CardStrikeFlightSpeed = configScript.card_strike_flight_speed,
                CardStrikeHomeSpeed = configScript.card_strike_home_speed,
                CardContinueStrikeBackSpeed = configScript.card_continue_strike_back_speed,
                CardContinueStrikeBackDistance = configScript.card_continue_strike_back_distance,
                CardContinueStrikeBackIdleFrame = configScript.card_continue_strike_back_idle_frame,

                // 卡牌缩放蓄力
                ScaleChargeStartShrinkSpeed = configScript.scale_charge_start_shrink_speed,
                ScaleChargeStartShrinkScale = configScript.scale_charge_start_shrink_scale,
                ScaleChargeIdleFrameAfterStartShrink = configScript.scale_charge_idle_frame_after_start_shrink,
                ScaleChargeExpandSpeed = configScript.scale_charge_expand_speed,
                ScaleChargeExpandScale = configScript.scale_charge_expand_scale,
                ScaleChargeEndShrinkSpeed = configScript.scale_charge_end_shrink_speed,

                ScaleChargeContinueShrinkSpeed = configScript.scale_charge_continue_shrink_speed,

                ScaleChargeContinueShrinkScale = configScript.scale_charge_continue_shrink_scale,
                ScaleChargeContinueIdleFrameAfterShrink = configScript.scale_charge_continue_idle_frame_after_shrink,

                // 法术提速
                MissileFlightSpeedIncrement = configScript.missile_flight_speed_increment,
                MissileFlightFrame = configScript.missile_flight_frame,
                Times2MissileShootStartFrame = times2MissileShootStartFrame,
                Times2AllyHitStartFrame = times2AllyHitStartFrame,
                Times2EnemyCenterHitStartFrame = times2EnemyCenterHitStartFrame,

                // 属性变化
                CardHpBarChangeSpeed = configScript.card_hp_bar_change_speed,
                CardActionBarChangeSpeed = configScript.card_action_bar_change_speed,
                CardExpBarIncreaseFrame = configScript.card_exp_bar_increase_frame,

                // 竞技场相关
                ArenaScoreJumpFrame = configScript.arena_score_jump_frame,

                // 世界BOSS
                WaitSecondBeforeShowWorldBossSkip = configScript.wait_second_before_show_world_boss_skip,
                IdleFrameBeforeAttackWorldBoss = configScript.idle_frame_before_attack_world_boss,
                WorldBossBattleDurationSecond = configScript.world_boss_battle_duration_second,

                // 材质
                MaterialGray = configScript.material_gray,
                MaterialBlur = configScript.material_blur,
                MaterialGrayBlur = configScript.material_gray_blur,

                // 回合阵营标识
                TurnMarkAlly = configScript.turn_mark_ally,
                TurnMarkEnemy = configScript.turn_mark_enemy,

                // 宝石法力特效
                ManaType2MatchEffect = manaType2MatchEffect,
                ManaType2FlightEffect = manaType2FlightEffect,
                ManaType2AbsorbEffect = manaType2AbsorbEffect,
                EffectManaSurge = configScript.effect_mana_surge,
                EffectGemTransform = configScript.effect_gem_transform,
                EffectGemDestroy = configScript.effect_gem_destroy,
                EffectGemExplode = configScript.effect_gem_explode,
                EffectMatrixManualTarget = configScript.effect_matrix_manual_target,

                // 卡牌自身特效
                EffectBombExplode = configScript.effect_bomb_explode,
                EffectCardRevive = configScript.effect_card_revive,
                EffectCardDie = configScript.effect_card_die,
                EffectFocusTarget = configScript.effect_focus_target,

                // 基础技能特效
                EffectComZeroDamage = configScript.effect_com_zero_damage,

                // 飘字资源
                FlutterEffectDamage = configScript.flutter_effect_damage,
                FlutterEffectRecovery = configScript.flutter_effect_recovery,
                FlutterEffectLeech = configScript.flutter_effect_leech,
                FlutterEffectHot = configScript.flutter_effect_hot,
                FlutterEffectDamageResult = configScript.flutter_effect_damage_result,

                FlutterEffectBomb = configScript.flutter_effect_bomb,
                FlutterEffectDot = configScript.flutter_effect_dot,
                FlutterEffectCounter = configScript.flutter_effect_counter,

                FlutterEffectEffectResist = configScript.flutter_effect_effect_resist,
                FlutterEffectMountBuff = configScript.flutter_effect_mount_buff,
                FlutterEffectMountDebuff = configScript.flutter_effect_mount_debuff,

                FlutterEffectCastSpell = configScript.flutter_effect_cast_spell,
                FlutterEffectTriggerSpell = configScript.flutter_effect_trigger_spell,
                FlutterEffectTriggerRunePrefix = configScript.flutter_effect_trigger_rune_prefix,

                FlutterEffectGainStep = configScript.flutter_effect_gain_step,
                FlutterEffectLostStep = configScript.flutter_effect_lost_step,
                FlutterEffectGainMana = configScript.flutter_effect_gain_mana,
                FlutterEffectLostMana = configScript.flutter_effect_lost_mana,
                FlutterEffectGainTurn = configScript.flutter_effect_gain_turn,

                FlutterEffectEndure = configScript.flutter_effect_endure,
                FlutterEffectReflect = configScript.flutter_effect_reflect,
                FlutterEffectBombResist = configScript.flutter_effect_bomb_resist,
                FlutterEffectRecoveryPrevent = configScript.flutter_effect_recovery_prevent,
                FlutterEffectIgnoreDefense = configScript.flutter_effect_ignore_defense,

                ResourceType2KilledLoot = resourceType2KilledLoot,

                // BGM
                BgmBattleWin = configScript.bgm_battle_win,
                BgmBattleLose = configScript.bgm_battle_lose,
                BgmBattleDraw = configScript.bgm_battle_draw,

                // 音效
                SeCardBomb = configScript.se_card_bomb,
                SeCardBuff = configScript.se_card_buff,
                SeCardRevive = configScript.se_card_revive,
                SeCardRecovery = configScript.se_card_recovery,
                SeCardTurnStart = configScript.se_card_turn_start,
                SeSpellComHitZeroDamage = configScript.se_spell_com_hit_zero_damage,
                SeSpellComHitNormal = configScript.se_spell_com_hit_normal,
                SeSpellComHitCrit = configScript.se_spell_com_hit_crit,
                SeSpellComHitPower = configScript.se_spell_com_hit_power,
                SeSpellComHitMiss = configScript.se_spell_com_hit_miss,
                SeGemFallBounce = configScript.se_gem_fall_bounce,
                SeManaSurge = configScript.se_mana_surge,
                SeComManaFlight = configScript.se_com_mana_flight,
                SeGemMatch = configScript.se_gem_match,
                SeSkullMatch = configScript.se_skull_match,
                SeMatrixManualTarget = configScript.se_matrix_manual_target,
                SeGemTransform = configScript.se_gem_transform,
                SeGemDestroy = configScript.se_gem_destroy,
                SeGemExplode = configScript.se_gem_explode,

                SeBattleItemGold = configScript.se_battle_item_gold,
                SeBattleItemDiamond = configScript.se_battle_item_diamond,
                SeBattleItemEnergy = configScript.se_battle_item_energy,
                SeBattleItemTicket = configScript.se_battle_item_ticket,

                SeChapterClearReward = configScript.se_chapter_clear_reward,

                SeResultChestShow = configScript.se_result_chest_show,
                SeResultChestOpen = configScript.se_result_chest_open,
                SeWorldBossDie = configScript.se_world_boss_die,

                // UI
                ManaType2GemIcon = manaType2GemIcon,
            };

            // Reached only after Config has been assigned.
            return true;
        }

        /// <summary>
        /// Walks every unit of every round in StageUnitDataList and fills SpellId2Config, a
        /// two-level map from spell id to card school to SpellConfig. The same spell on cards of
        /// different schools gets separate entries, because the prefab can depend on the school.
        /// The map is not cleared here, so pairs already present are kept and skipped.
        /// </summary>
        private void BuildSpellConfig()
        {
            // 遍历关卡队伍
            for (int roundInx = 0; roundInx < Data.BattleDataMgr.Data.StageUnitDataList.Count; roundInx++)
            {
                // 遍历每个单位
                List<UnitData> unitList = Data.BattleDataMgr.Data.StageUnitDataList[roundInx];
                for (int inx = 0; inx < unitList.Count; inx++)
                {
                    // Units without a spell map contribute nothing.
                    if (unitList[inx].SpellId2Spell == null)
                    {
                        continue;
                    }

                    // The school is taken from the card template by the unit's TemplateId, and it
                    // is the same for every spell of that unit.
                    garravex.Card cardDbi = DbcManager.GetCard(unitList[inx].TemplateId);
                    foreach (var spell in unitList[inx].SpellId2Spell)
                    {
                        Dictionary<commdef.SCHOOL, SpellConfig> school2Config;
                        // An outer entry already exists, so only a missing school entry can be
                        // added to it.
                        if (Data.BattleDataMgr.SpellId2Config.TryGetValue(spell.Key, out school2Config))
                        {
                            // A spell and school pair is built at most once, however many units
                            // share it.
                            if (school2Config.ContainsKey(cardDbi.school))
                            {
                                continue;
                            }

                            var spellConfig = BuildSpellConfig(cardDbi.school, spell.Key);
                            // A null result is not stored. A later unit with the same spell and
                            // school will call BuildSpellConfig again for that pair.
                            if (spellConfig != null)
                            {
                                school2Config.Add(cardDbi.school, spellConfig);
                            }
                        }
                        else
                        {
                            // The outer map is created only when the first config for a spell
                            // succeeds, so no empty inner maps are ever added.
                            var spellConfig = BuildSpellConfig(cardDbi.school, spell.Key);
                            if (spellConfig != null)
                            {
                                school2Config = new Dictionary<commdef.SCHOOL, SpellConfig>();
                                school2Config.Add(cardDbi.school, spellConfig);
                                Data.BattleDataMgr.SpellId2Config.Add(spell.Key, school2Config);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns null in three cases: the spell has no prefab id (0), the prefab cannot be
        /// loaded, or the prefab lacks a spell_config component. Otherwise it builds a SpellConfig
        /// from that component.
        /// </summary>
        private SpellConfig BuildSpellConfig(commdef.SCHOOL school, int spellId)
        {
            garravex.Spell spellDBI = DbcManager.GetSpell(spellId);
            if (spellDBI.spell_prefab_id == 0)
            {
                return null;
            }

            garravex.SpellPrefab spellPrefabDBI = DbcManager.GetSpellPrefab(spellDBI.spell_prefab_id);
            // A non-empty other_prefab is used for every school. Otherwise main_mana_prefab is
            // indexed by the school's integer enum value, so that array's order must follow
            // commdef.SCHOOL.
            string prefabName = string.IsNullOrEmpty(spellPrefabDBI.other_prefab) ? spellPrefabDBI.main_mana_prefab[(int)school] : spellPrefabDBI.other_prefab;
            UnityEngine.Object prefab = ResourceManager.Load("Prefab/Battle/Spell", prefabName);
            if (null == prefab)
            {
                Debugger.LogError("技能配置预制体不存在，预制体：" + prefabName);
                return null;
            }
            else
            {
                Debugger.Log("解析技能配置预制体：" + prefabName);
            }

            // The as cast gives null when the loaded object is not a GameObject.
            var spellObj = prefab as GameObject;
            var configScript = spellObj.GetComponent<spell_config>();
            if (null == configScript)
            {
                Debugger.LogError("技能配置脚本不存在，预制体：" + spellObj.name);
                return null;
            }

            // Only the attack type, cast effect, cast sound and hit effect are kept from the
            // prefab.
            return new SpellConfig(configScript.attack_type, configScript.effect_cast, configScript.se_cast, configScript.effect_hit);
        }

        /// <summary>
        /// Creates GemMatrixSize squared cells from the GemGrid template under GemGridParent, laid
        /// out as a square centered on the parent. Each cell's transform is stored in GridArray.
        /// </summary>
        private void BuildGemGrid()
        {
            int matrixSize = mBattle.BattleUI.GemMatrixSize;
            // The pitch between cell centers is the cell size plus the gap between cells.
            float gridSize = mBattle.BattleUI.GemGridSize + mBattle.BattleUI.GemGridInterval;
            Vector3 gridScale = Vector3.one;
            Vector2 pos;
            // Centers the square. For example, with 7 cells and a pitch of 100, minPos is -100 * 6
            // / 2 = -300, so positions run from -300 to 300 in steps of 100.
            float minPos = -gridSize * (matrixSize - 1) / 2;
            for (int y = 0; y < matrixSize; y++)
            {
                for (int x = 0; x < matrixSize; x++)
                {
                    var grid = GameObject.Instantiate(mBattle.BattleUI.GemGrid);
                    // With Unity's default SetParent, the world position is kept, and that can
                    // change the local scale. The scale is therefore reset to one after parenting.
                    grid.SetParent(mBattle.BattleUI.GemGridParent);
                    grid.localScale = gridScale;
                    pos.x = minPos + x * gridSize;
                    // Row y grows upward, because anchoredPosition y increases upward in Unity UI.
                    // Row 0 is therefore the bottom row.
                    pos.y = minPos + y * gridSize;
                    grid.anchoredPosition = pos;
                    // Each clone is activated explicitly, so the template's own active state does
                    // not carry over to the cells.
                    grid.gameObject.SetActive(true);
                    // GridArray is indexed column first, as [x, y], matching the loop variables
                    // and not the loop order.
                    mBattle.BattleUI.GridArray[x, y] = grid;
                }
            }
        }
    }
}
