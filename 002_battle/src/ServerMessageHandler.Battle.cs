/*
 * Handlers for the battle, world boss, tower and arena server messages. Most copy what the message
 * carries into Data.BattleDataMgr or Data.PlayerDataMgr.User and then pass it on through
 * ProtocolEvent.Dispatch under its opcode, so listeners already see the new state. A battle runs
 * in order: OnBattleStart replaces Data.BattleDataMgr, then each OnBattleAction appends converted
 * BattleActions to its list, then OnBattleEnd attaches the settlement. If no battle was started,
 * the action and end handlers log an error and only dispatch. The Build helpers turn protocol
 * objects into the client's battle and loot types; BuildListOrNull turns every empty repeated
 * field into null.
 */
using System;
using System.Collections.Generic;

public static partial class ServerMessageHandler {
	#region 战斗
	/// <summary>
	/// The BATTLE_S_BATTLE_START_* replies only carry an error code; the formation panel that sent
	/// the request shows it. On OK the server follows with S_BATTLE_START.
	/// </summary>
	static void OnBattleStartChapter(pb.battle.S_BATTLE_START_CHAPTER msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.BATTLE_S_BATTLE_START_CHAPTER, msg);
	}

	/// <summary>
	/// The dungeon, secret, arena, tower and guild start replies follow the chapter one: nothing is
	/// stored, and the listener reads the error code.
	/// </summary>
	static void OnBattleStartDungeon(pb.battle.S_BATTLE_START_DUNGEON msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.BATTLE_S_BATTLE_START_DUNGEON, msg);
	}

	static void OnBattleStartSecret(pb.battle.S_BATTLE_START_SECRET msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.BATTLE_S_BATTLE_START_SECRET, msg);
	}

	static void OnBattleStartArenaDuel(pb.battle.S_BATTLE_START_ARENA_DUEL msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.BATTLE_S_BATTLE_START_ARENA_DUEL, msg);
	}

	static void OnBattleStartArenaNpc(pb.battle.S_BATTLE_START_ARENA_NPC msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.BATTLE_S_BATTLE_START_ARENA_NPC, msg);
	}

	static void OnBattleStartArenaRevenge(pb.battle.S_BATTLE_START_ARENA_REVENGE msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.BATTLE_S_BATTLE_START_ARENA_REVENGE, msg);
	}

	static void OnBattleStartTower(pb.battle.S_BATTLE_START_TOWER msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.BATTLE_S_BATTLE_START_TOWER, msg);
	}

	static void OnBattleStartGuild(pb.battle.S_BATTLE_START_GUILD msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.BATTLE_S_BATTLE_START_GUILD, msg);
	}

	/// <summary>
	/// Builds a new battle from the server's stage units and loads the battle scene. The actions
	/// and the settlement arrive later through OnBattleAction and OnBattleEnd.
	/// </summary>
	static void OnBattleStart(pb.battle.S_BATTLE_START msg) {
		// The outer list keeps the server's stage order, so entry i holds the units of stage i.
		// BuildUnitData reads the player's bag and storage, so player data has to be loaded before
		// a battle starts.
		var stageUnitDataList = new List<List<UnitData>>();
		for (int i = 0; i < msg.stage_unit.Count; i++) {
			stageUnitDataList.Add(msg.stage_unit[i].unit.ConvertAll(BuildUnitData));
		}

		// A fresh manager is made for each battle, so this battle starts with its own action list
		// and settlement rather than the previous battle's.
		Data.BattleDataMgr = new BattleDataManager();
		Data.BattleDataMgr.Data = new BattleData {
			BattleType = msg.battle_type,
			BattleId = msg.battle_id,
			IsNewbieBattle = msg.is_newbie_battle,
			SecretCardTemplateId = msg.secret_card_template,
			SecretBasement = msg.secret_level,
			StageUnitDataList = stageUnitDataList,
		};
		// Both layouts are worked out only after Data is set, because the builders read its battle
		// type, battle id and secret fields.
		Data.BattleDataMgr.AllyFormationType = BuildAllyFormationType(Data.BattleDataMgr.Data);
		Data.BattleDataMgr.EnemyFormationType = BuildEnemyFormationType(Data.BattleDataMgr.Data);

		// Listeners get the message before the battle scene load is started.
		ProtocolEvent.Dispatch(pb.OPCODE.BATTLE_S_BATTLE_START, msg);
		SceneLoader.LoadBattle();
	}

	/// <summary>
	/// Queues the actions for battle.Battle.ExecuteNextBattleAction, in the order received. Each
	/// part set in an ActionData becomes one BattleAction carrying the ActionData's number.
	/// </summary>
	static void OnBattleAction(pb.battle.S_BATTLE_ACTION msg) {
		// Actions that arrive with no battle started are logged and dropped, but the message is
		// still dispatched.
		if (Data.BattleDataMgr == null) {
			UnityEngine.Debugger.LogError("收到战斗行动，但没有战斗数据");
		}
		else {
			// ActionData entries are queued in the order the message lists them; AddBattleActions
			// then fixes the order of the parts within one entry.
			for (int i = 0; i < msg.action.Count; i++) {
				AddBattleActions(Data.BattleDataMgr.BattleActionList, msg.action[i]);
			}
		}
		ProtocolEvent.Dispatch(pb.OPCODE.BATTLE_S_BATTLE_ACTION, msg);
	}

	/// <summary>
	/// Fills the settlement that BattleProcedureWaitSettle waits for and the battle-end panels
	/// read.
	/// </summary>
	static void OnBattleEnd(pb.battle.S_BATTLE_END msg) {
		// Like OnBattleAction, a settlement that arrives with no battle started is logged and
		// dropped, but the message is still dispatched.
		if (Data.BattleDataMgr == null) {
			UnityEngine.Debugger.LogError("收到战斗结算，但没有战斗数据");
		}
		else {
			// Some names change here: loot_vigor becomes LootEnergy and loot_card_exp becomes
			// LootExp. The chest goes through BuildLootChest and stays null when the message has
			// none.
			var settlement = new BattleSettlement {
				Result = msg.result,
				ChapterPassReward = msg.chapter_pass_reward,
				LootGold = msg.loot_gold,
				LootDiamond = msg.loot_diamond,
				LootEnergy = msg.loot_vigor,
				LootGlory = msg.loot_glory,
				LootExp = msg.loot_card_exp,
				LootChest = BuildLootChest(msg.loot_chest),
			};
			// The arena and guild duel parts are filled only when the message carries them.
			if (msg.arena_result != null) {
				settlement.ArenaResult = new ArenaResult {
					RivalName = msg.arena_result.rival_name,
					RivalLevel = msg.arena_result.rival_level,
					MyArenaPoint = msg.arena_result.my_arena_point,
					RivalArenaPoint = msg.arena_result.rival_arena_point,
					ArenaPointWin = msg.arena_result.arena_point_win,
					ArenaPointLose = msg.arena_result.arena_point_lose,
					GloryReward = msg.arena_result.glory_reward,
				};
			}
			// Each round is built on its own, so a round the server did not send stays null.
			if (msg.guild_duel_result != null) {
				settlement.GuildDuelResult = new GuildDuelResult {
					OpponentGuildName = msg.guild_duel_result.opponent_guild_name,
					RivalName = msg.guild_duel_result.rival_name,
					Round1Result = BuildDuelRoundResult(msg.guild_duel_result.round_1),
					Round2Result = BuildDuelRoundResult(msg.guild_duel_result.round_2),
				};
			}
			// The settlement is stored only once all its parts are built, so a reader waiting on
			// Settlement never sees half of it.
			Data.BattleDataMgr.Settlement = settlement;
		}
		ProtocolEvent.Dispatch(pb.OPCODE.BATTLE_S_BATTLE_END, msg);
	}

	/// <summary>
	/// PanelBattleRevive reads the error code; on OK the revived battle goes on with new actions.
	/// </summary>
	static void OnBattleRevive(pb.battle.S_REVIVE msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.BATTLE_S_REVIVE, msg);
	}

	/// <summary>
	/// PanelBattleRevive moves on to the settlement, so S_BATTLE_END has to come first.
	/// </summary>
	static void OnBattleNotRevive(pb.battle.S_NOT_REVIVE msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.BATTLE_S_NOT_REVIVE, msg);
	}

	/// <summary>
	/// PanelBattlePause records the given-up stage index on OK.
	/// </summary>
	static void OnBattleGiveUp(pb.battle.S_GIVE_UP msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.BATTLE_S_GIVE_UP, msg);
	}

	/// <summary>
	/// BattleController records the interrupt type and opens the interrupt panel.
	/// </summary>
	static void OnBattleInterrupt(pb.battle.S_INTERRUPT msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.BATTLE_S_INTERRUPT, msg);
	}

	/// <summary>
	/// The ally layout comes from the battle type's table row.
	/// </summary>
	static commdef.FORMATION_TYPE BuildAllyFormationType(BattleData data) {
		// Every battle type reads the ally layout from the same column of its battle type row.
		return DbcManager.GetBattleType(data.BattleType).ally_formation_type;
	}

	/// <summary>
	/// The enemy layout is the one the formation panels show for the same battle; a tower floor
	/// uses the monster pack of the player's current progress.
	/// </summary>
	static commdef.FORMATION_TYPE BuildEnemyFormationType(BattleData data) {
		// Each battle type looks up its enemy layout in a different table. For example, a secret
		// battle is found by the born star of the secret card and the basement level, not by
		// BattleId.
		switch (data.BattleType) {
			case commdef.BATTLE_TYPE.PVE_CHAPTER:
				return DbcManager.GetChapterBattle(data.BattleId).monster_formation_type;
			case commdef.BATTLE_TYPE.PVE_DUNGEON:
				return DbcManager.GetDungeonBattle(data.BattleId).monster_formation_type;
			case commdef.BATTLE_TYPE.PVE_SECRET:
				return DbcManager.GetSecretBattle(DbcManager.GetCard(data.SecretCardTemplateId).born_star, data.SecretBasement).monster_formation_type;
			case commdef.BATTLE_TYPE.PVE_ARENA_NPC:
				return DbcManager.GetArenaNpc(data.BattleId).monster_formation_type;
			case commdef.BATTLE_TYPE.PVE_ARENA_DUEL:
			case commdef.BATTLE_TYPE.PVE_ARENA_REVENGE:
				return DbcManager.GetArenaConfig().monster_formation_type;
			case commdef.BATTLE_TYPE.PVE_TOWER: {
				var towerBattle = DbcManager.GetTowerBattle(data.BattleId);
				TowerInfo.TowerProgress progress;
				// If the tower info has no entry for the floor's difficulty, TryGetValue leaves
				// progress null, and pack index 0 is used.
				Data.PlayerDataMgr.User.TowerInfo.Difficulty2Progress.TryGetValue(towerBattle.difficulty, out progress);
				var packIndex = progress == null ? 0 : progress.MonsterPackIndex;
				// The pack index picks one of the floor's monster packs. With MonsterPackIndex 2
				// the third id in monster_pack_id is used.
				return DbcManager.GetMonsterPackTower(towerBattle.monster_pack_id[packIndex]).monster_formation_type;
			}
			case commdef.BATTLE_TYPE.PVE_GUILD_BATTLE:
				// The rival's cards stand in the guild battle's own card layout.
				return DbcManager.GetBattleType(commdef.BATTLE_TYPE.PVE_GUILD_BATTLE).ally_formation_type;
			case commdef.BATTLE_TYPE.PVE_WORLD_BOSS:
				// World boss battles use a fixed layout with no table lookup.
				return commdef.FORMATION_TYPE.WORLD_BOSS;
			default:
				// An unhandled battle type is logged, and FORMATION_TYPE_NONE is returned instead
				// of throwing.
				UnityEngine.Debugger.LogError("未处理的战斗类型：" + data.BattleType);
				return commdef.FORMATION_TYPE.FORMATION_TYPE_NONE;
		}
	}

	/// <summary>
	/// The player's own cards (card_id set) take template, star, awakening, level and exp from the
	/// bag, or from storage; other units use the message's values.
	/// </summary>
	static UnitData BuildUnitData(pb.battle.Unit unit) {
		CardInfo card = null;
		// The bag is searched first and storage second. If the id is in neither, card ends up null
		// and the unit keeps the message's values. If card_id is not set, neither is searched.
		if (unit.card_idSpecified && !Data.PlayerDataMgr.User.CardId2BagCardInfo.TryGetValue(unit.card_id, out card)) {
			Data.PlayerDataMgr.User.CardId2StorageCardInfo.TryGetValue(unit.card_id, out card);
		}
		Dictionary<int, UnitData.Spell> spell_dict = null;
		// A unit with no spells gets a null dictionary, not an empty one. If a spell id appears
		// twice, the later entry overwrites the earlier one.
		if (unit.spell.Count > 0) {
			spell_dict = new Dictionary<int, UnitData.Spell>();
			for (int i = 0; i < unit.spell.Count; i++) {
				spell_dict[unit.spell[i].id] = new UnitData.Spell { Level = unit.spell[i].level, Mana = unit.spell[i].mana, MaxMana = unit.spell[i].max_mana, MaxCooldown = unit.spell[i].max_cooldown };
			}
		}
		// Hp and MaxHp always come from the message, even for the player's own cards, because they
		// are battle state and not card data.
		return new UnitData {
			IsAlly = unit.is_ally,
			IsAid = unit.is_aid,
			PositionNumber = unit.position_number,
			UnitId = unit.unit_id,
			TemplateId = card != null ? card.TemplateId : unit.template_id,
			Star = card != null ? card.Star : unit.star,
			Awakened = card != null ? card.Awakened : unit.awakened,
			Level = card != null ? card.Level : unit.level,
			Exp = card != null ? card.Exp : unit.exp,
			Hp = unit.hp,
			MaxHp = unit.max_hp,
			SpellId2Spell = spell_dict,
		};
	}

	/// <summary>
	/// Converts one ActionData into queued actions. Normally only one part is set.
	/// </summary>
	static void AddBattleActions(List<BattleAction> list, pb.battle.ActionData action) {
		// The order of these checks decides the order in which the parts of one ActionData are
		// queued. For example, an entry holding a match, a fill and a cast queues GemMatch, then
		// GemFill, then SpellCast. All of them share the same Number.
		if (action.stage_start != null) {
			list.Add(new BattleAction { ActionType = BattleActionType.StageStart, Number = action.number, ActionData = new StageStart {
				StageIndex = action.stage_start.stage_index,
				InitializedGemList = action.stage_start.gem.Count > 0 ? new List<commdef.MANA>(action.stage_start.gem) : null,
				RivalGuildName = action.stage_start.rival_guild_name,
				RivalName = action.stage_start.rival_name,
			} });
		}
		if (action.turn_start != null) {
			// TurnStart carries only the acting unit's id, boxed as an int.
			list.Add(new BattleAction { ActionType = BattleActionType.TurnStart, Number = action.number, ActionData = action.turn_start.unit_id });
		}
		// Each gem list is copied into a new List, so the queued action does not share the
		// message's list.
		if (action.mana_reset.Count > 0) {
			list.Add(new BattleAction { ActionType = BattleActionType.MatrixReset, Number = action.number, ActionData = new List<commdef.MANA>(action.mana_reset) });
		}
		if (action.exchange != null) {
			// The exchange keeps just the two slots it swaps.
			list.Add(new BattleAction { ActionType = BattleActionType.GemExchange, Number = action.number, ActionData = new ExchangeGem { Src = action.exchange.src, Dst = action.exchange.dst } });
		}
		if (action.match.Count > 0) {
			// The Count check keeps empty matches out of the queue, so a queued GemMatch always
			// holds at least one MatchGem.
			list.Add(new BattleAction { ActionType = BattleActionType.GemMatch, Number = action.number, ActionData = action.match.ConvertAll(BuildMatchGem) });
		}
		if (action.prefix_matrix.Count > 0) {
			list.Add(new BattleAction { ActionType = BattleActionType.RunePrefixMatrix, Number = action.number, ActionData = action.prefix_matrix.ConvertAll(BuildMatrixEffect) });
		}
		if (action.fill.Count > 0) {
			list.Add(new BattleAction { ActionType = BattleActionType.GemFill, Number = action.number, ActionData = new List<commdef.MANA>(action.fill) });
		}
		if (action.cast != null) {
			list.Add(new BattleAction { ActionType = BattleActionType.SpellCast, Number = action.number, ActionData = BuildSpellCast(action.cast) });
		}
		if (action.flutter != null) {
			list.Add(new BattleAction { ActionType = BattleActionType.Flutter, Number = action.number, ActionData = BuildFlutter(action.flutter) });
		}
		if (action.soul_restrict_released_units.Count > 0) {
			list.Add(new BattleAction { ActionType = BattleActionType.SoulRelease, Number = action.number, ActionData = new List<int>(action.soul_restrict_released_units) });
		}
		if (action.instruction_spell_idSpecified) {
			// SpellTargetSelect carries the boxed spell id waiting for a target.
			list.Add(new BattleAction { ActionType = BattleActionType.SpellTargetSelect, Number = action.number, ActionData = action.instruction_spell_id });
		}
		if (action.instruction_allSpecified) {
			// DoAnything and TurnEnd carry no data, so their ActionData stays null.
			list.Add(new BattleAction { ActionType = BattleActionType.DoAnything, Number = action.number });
		}
		if (action.matrix_verify.Count > 0) {
			list.Add(new BattleAction { ActionType = BattleActionType.MatrixVerify, Number = action.number, ActionData = new List<commdef.MANA>(action.matrix_verify) });
		}
		if (action.turn_endSpecified) {
			list.Add(new BattleAction { ActionType = BattleActionType.TurnEnd, Number = action.number });
		}
		if (action.stage_end != null) {
			list.Add(new BattleAction { ActionType = BattleActionType.StageEnd, Number = action.number, ActionData = new StageEnd { StageIndex = action.stage_end.stage_index, Win = action.stage_end.win } });
		}
		if (action.battle_end != null) {
			list.Add(new BattleAction { ActionType = BattleActionType.BattleEnd, Number = action.number, ActionData = new BattleEnd { CanRevive = action.battle_end.can_revive, ReviveCost = action.battle_end.revive_diamond } });
		}
	}

	/// <summary>
	/// An empty repeated field becomes null, as the battle code tests lists for null.
	/// </summary>
	static List<TOutput> BuildListOrNull<TInput, TOutput>(List<TInput> list, Converter<TInput, TOutput> converter) {
		// For example, an empty list gives null, and a list of two entries gives a new list of the
		// two converted entries.
		return list.Count > 0 ? list.ConvertAll(converter) : null;
	}

	/// <summary>
	/// Same as above, for the int lists that need no conversion.
	/// </summary>
	static List<int> BuildListOrNull(List<int> list) {
		return list.Count > 0 ? new List<int>(list) : null;
	}

	static MatchGem BuildMatchGem(pb.battle.MatchGem match) {
		// SlotList is always a list, even an empty one, while AbsorbList becomes null when nothing
		// is absorbed.
		return new MatchGem {
			SlotList = new List<int>(match.slot),
			AbsorbList = BuildListOrNull(match.absorb, a => new MatchGemAbsorb { UnitId = a.unit_id, Mana = a.mana }),
			ManaSurge = match.mana_surge,
		};
	}

	static MatrixEffect BuildMatrixEffect(pb.battle.MatrixEffect effect) {
		// Transform and Explode are null when absent, and DestroyList is null when empty.
		// Explode's own match list is converted in full and is never null.
		return new MatrixEffect {
			EffectType = effect.effect_type,
			Transform = effect.transform == null ? null : new TransformGem { DstMana = effect.transform.dst_mana, PositionList = new List<int>(effect.transform.position) },
			Explode = effect.explode == null ? null : new ExplodeGem { CenterList = new List<int>(effect.explode.center), MatchList = effect.explode.match.ConvertAll(BuildMatchGem) },
			DestroyList = BuildListOrNull(effect.destroy, BuildMatchGem),
		};
	}

	static SpellCast BuildSpellCast(pb.battle.SpellCast cast) {
		// MainCast is null when the server did not send one. Each trigger stack number is wrapped
		// in its own StackInfo.
		return new SpellCast {
			MainCast = cast.main_cast == null ? null : BuildSpellCastInfo(cast.main_cast),
			OtherCastList = BuildListOrNull(cast.other_cast, BuildSpellCastInfo),
			TriggerStackList = BuildListOrNull(cast.trigger_stack, s => new SpellCast.TriggerStack {
				CasterId = s.caster_id,
				SpellId = s.spell_id,
				StackInfoList = s.stack.ConvertAll(n => new TriggerCast.StackInfo { Stack = n }),
			}),
		};
	}

	static SpellCastInfo BuildSpellCastInfo(pb.battle.SpellCastInfo info) {
		// Summoned units go through BuildUnitData, so a summoned card the player owns also takes
		// its values from the bag. Each flutter goes through BuildFlutter, which passes an absent
		// flutter on as null.
		return new SpellCastInfo {
			CasterId = info.caster_id,
			SpellId = info.spell_id,
			IsCounter = info.is_counter,
			ManualTarget = info.manual_target == null ? null : new SpellTarget { Type = info.manual_target.type, TargetId = info.manual_target.unit_id, GemPosition = info.manual_target.gem_position },
			MatrixList = BuildListOrNull(info.matrix, m => new SpellMatrix { Matrix = m.matrix == null ? null : BuildMatrixEffect(m.matrix), Flutter = BuildFlutter(m.flutter) }),
			ShootList = BuildListOrNull(info.shoot, s => new SpellShoot {
				EffectTargetList = new List<int>(s.effect_target),
				Flutter = BuildFlutter(s.flutter),
				SoulRestrict = s.soul_restrict == null ? null : new SoulRestrict { UnitId = s.soul_restrict.unit_id, PositionNumber = s.soul_restrict.position_number },
				SummonUnitList = BuildListOrNull(s.summon_unit, BuildUnitData),
				RemoveUnitIdList = BuildListOrNull(s.remove_unit),
				RunePrefixMatrixList = BuildListOrNull(s.rune_prefix_matrix, BuildMatrixEffect),
			}),
		};
	}

	static FlutterData BuildFlutter(pb.battle.Flutter flutter) {
		// Because a missing flutter becomes null here, callers can pass optional flutter fields
		// straight in without checking them first.
		if (flutter == null) {
			return null;
		}
		// Every list below is null when its repeated field is empty. A trigger gets a StackInfo
		// only when stack is set, so a missing stack is told apart from a stack of 0.
		return new FlutterData {
			UpdateList = BuildListOrNull(flutter.update, BuildUnitUpdate),
			DotList = BuildListOrNull(flutter.dot, v => new Dot { UnitId = v.unit_id, Damage = v.value, IsEndure = v.is_endure }),
			HotList = BuildListOrNull(flutter.hot, v => new Hot { UnitId = v.unit_id, Hp = v.value }),
			BombList = BuildListOrNull(flutter.bomb, v => new Bomb { UnitId = v.unit_id, Damage = v.value, IsEndure = v.is_endure }),
			TriggerList = BuildListOrNull(flutter.trigger, t => new TriggerCast { CasterId = t.caster_id, SpellId = t.spell_id, Stack = t.stackSpecified ? new TriggerCast.StackInfo { Stack = t.stack } : null }),
			DamageList = BuildListOrNull(flutter.damage, d => new SpellDamage { UnitId = d.unit_id, Type = d.type, Damage = d.damage, IgnoreDefense = d.ignore_defense }),
			ReflectList = BuildListOrNull(flutter.reflect, v => new SpellReflect { UnitId = v.unit_id, Damage = v.value }),
			HealList = BuildListOrNull(flutter.heal, v => new SpellHeal { UnitId = v.unit_id, Hp = v.value }),
			HealPreventedUnitIdList = BuildListOrNull(flutter.heal_prevented),
			LeechList = BuildListOrNull(flutter.leech, v => new SpellLeech { UnitId = v.unit_id, Leech = v.value }),
			MountBuffList = BuildListOrNull(flutter.mount_buff, b => new MountBuff { UnitId = b.unit_id, Type = b.type }),
			BuffResistList = BuildListOrNull(flutter.buff_resist, b => new BuffResist { UnitId = b.unit_id, Type = b.type }),
			GainStepUnitIdList = BuildListOrNull(flutter.gain_step),
			LostStepUnitIdList = BuildListOrNull(flutter.lost_step),
			GainManaUnitIdList = BuildListOrNull(flutter.gain_mana),
			LostManaUnitIdList = BuildListOrNull(flutter.lost_mana),
			GainTurnUnitIdList = BuildListOrNull(flutter.gain_turn),
			EndureUnitIdList = BuildListOrNull(flutter.endure),
			RunePrefixTriggerList = BuildListOrNull(flutter.rune_prefix_trigger, r => new RunePrefixTrigger { UnitId = r.unit_id, PrefixType = r.prefix_type }),
		};
	}

	/// <summary>
	/// Absent values stay -1 (unchanged); the buff list is replaced only when buff_update is set.
	/// </summary>
	static UnitUpdate BuildUnitUpdate(pb.battle.UnitUpdate update) {
		// The buff_update flag separates a cleared buff list from an unchanged one. When it is set
		// and no buffs are sent, ConvertAll gives an empty list. When it is not set, the list
		// stays null. Dead works the same way through deadSpecified, so "not sent" differs from
		// false.
		return new UnitUpdate {
			UnitId = update.unit_id,
			Hp = update.hp,
			MaxHp = update.max_hp,
			Step = update.step,
			SpellUpdateList = BuildListOrNull(update.spell, s => new SpellUpdate { Id = s.id, Mana = s.mana, Cooldown = s.cooldown }),
			BuffList = update.buff_update ? update.buff.ConvertAll(b => new BuffInfo { Type = b.type, DurationTurn = b.duration_turn }) : null,
			Dead = update.deadSpecified ? new DeadInfo { IsDead = update.dead } : null,
			KilledLoot = update.killed_loot == null ? null : new KilledLoot {
				EnergyList = BuildListOrNull(update.killed_loot.energy),
				GoldList = BuildListOrNull(update.killed_loot.gold),
				DiamondList = BuildListOrNull(update.killed_loot.diamond),
			},
			RemoveSpellIdList = BuildListOrNull(update.remove_spell),
			AddSpellIdList = BuildListOrNull(update.add_spell),
		};
	}

	/// <summary>
	/// Each kind of chest content the server set fills its own part; null when there is no chest.
	/// </summary>
	static LootChest BuildLootChest(pb.battle.Chest chest) {
		// With no chest in the message there is no LootChest at all.
		if (chest == null) {
			return null;
		}
		var lootChest = new LootChest();
		// The card part is made when any of its three fields is set. Its unset fields keep the
		// message's default values.
		if (chest.loot_card_template_idSpecified || chest.loot_rainbow_starSpecified || chest.loot_demon_cardSpecified) {
			lootChest.Card = new LootCard { CardTemplateId = chest.loot_card_template_id, RainbowCardStar = chest.loot_rainbow_star, IsDemonCard = chest.loot_demon_card };
		}
		// Discovery keeps the selected index together with every rune offered, each marked with
		// whether it came from discovery.
		if (chest.loot_rune != null) {
			lootChest.Discovery = new LootDiscovery {
				IndexSelected = chest.loot_rune.select_index,
				LootRunes = chest.loot_rune.loot_rune.ConvertAll(r => new LootRune { FromDiscovery = r.from_discovery, RuneInfo = BuildRune(r.data) }),
			};
		}
		if (chest.loot_essence != null) {
			// The essence part copies its type and level, and its number becomes Count.
			lootChest.Essence = new LootEssence { Type = chest.loot_essence.type, Level = chest.loot_essence.level, Count = chest.loot_essence.number };
		}
		// The Other part is made when any one of its six kinds of content is present. Scroll and
		// CardPiece inside it stay null when not sent.
		if (chest.loot_goldSpecified || chest.loot_diamondSpecified || chest.loot_energySpecified || chest.loot_scroll != null || chest.loot_piece != null || chest.loot_secret_ticketSpecified) {
			lootChest.Other = new LootOther {
				Gold = chest.loot_gold,
				Diamond = chest.loot_diamond,
				Energy = chest.loot_energy,
				SecretTicketTemplateId = chest.loot_secret_ticket,
				Scroll = chest.loot_scroll == null ? null : new LootScroll { Type = chest.loot_scroll.type, Count = chest.loot_scroll.number },
				CardPiece = chest.loot_piece == null ? null : new LootCardPiece { TemplateId = chest.loot_piece.template_id, Count = chest.loot_piece.number },
			};
		}
		// A chest whose parts are all absent still gives an empty LootChest, not null.
		return lootChest;
	}

	static GuildDuelResult.DuelRoundResult BuildDuelRoundResult(pb.battle.GuildDuelResultRound round) {
		if (round == null) {
			return null;
		}
		// The field rival_hp_lost is stored as BuildingHpLostRate, the share of the rival
		// building's hp lost in that round.
		return new GuildDuelResult.DuelRoundResult { Win = round.is_victory, BuildingHpLostRate = round.rival_hp_lost, GuildPointReward = round.reward_guild_point, GuildPointExtra = round.extra_guild_point };
	}
	#endregion

	#region 世界BOSS
	/// <summary>
	/// Updates the world boss state and times (when sent) and the challenges left.
	/// </summary>
	static void OnWorldBossUpdate(pb.worldboss.S_UPDATE msg) {
		// State and times are copied only when the info is sent, but the challenges left are
		// overwritten every time.
		if (msg.world_boss_info != null) {
			FillWorldBossInfo(Data.PlayerDataMgr.User.WorldBossInfo, msg.world_boss_info);
		}
		Data.PlayerDataMgr.User.WorldBossInfo.RemainChallengeCount = msg.remain_challenge_count;
		ProtocolEvent.Dispatch(pb.OPCODE.WORLDBOSS_S_UPDATE, msg);
	}

	/// <summary>
	/// Stores the challenges left and the current, last and highest ranks; a rank not sent is kept.
	/// </summary>
	static void OnWorldBossQueryInfo(pb.worldboss.S_QUERY_INFO msg) {
		// The stored WorldBossInfo is changed in place, not replaced, so ranks that were not sent
		// keep their earlier values.
		var info = Data.PlayerDataMgr.User.WorldBossInfo;
		info.RemainChallengeCount = msg.remain_challenge_count;
		if (msg.current_rank != null) {
			info.CurrentRank = BuildWorldBossHistoryRank(msg.current_rank);
		}
		if (msg.last_rank != null) {
			info.LastRank = BuildWorldBossHistoryRank(msg.last_rank);
		}
		if (msg.highest_rank != null) {
			info.HighestRank = BuildWorldBossHistoryRank(msg.highest_rank);
		}
		ProtocolEvent.Dispatch(pb.OPCODE.WORLDBOSS_S_QUERY_INFO, msg);
	}

	/// <summary>
	/// TableWorldBossRank builds its list from the message.
	/// </summary>
	static void OnWorldBossGetRankList(pb.worldboss.S_GET_RANK_LIST msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.WORLDBOSS_S_GET_RANK_LIST, msg);
	}

	/// <summary>
	/// PanelFormationWorldBoss marks the cards already used this round from the message.
	/// </summary>
	static void OnWorldBossQueryUsedCard(pb.worldboss.S_QUERY_USED_CARD msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.WORLDBOSS_S_QUERY_USED_CARD, msg);
	}

	/// <summary>
	/// PanelFormationWorldBoss shows the error code; on OK WORLDBOSS_S_BATTLE_START follows.
	/// </summary>
	static void OnWorldBossChallenge(pb.worldboss.S_CHALLENGE msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.WORLDBOSS_S_CHALLENGE, msg);
	}

	/// <summary>
	/// Copies the state and the times that were sent; a time not sent is kept.
	/// </summary>
	static void FillWorldBossInfo(WorldBossInfo info, pb.common.WorldBossInfo data) {
		// State is copied every time, but each time field only when its Specified flag is set.
		info.State = data.state;
		if (data.start_timeSpecified) {
			info.StartUtc = data.start_time;
		}
		if (data.end_timeSpecified) {
			info.EndUtc = data.end_time;
		}
		if (data.settle_timeSpecified) {
			info.SettleExpiredUtc = data.settle_time;
		}
		if (data.prepare_timeSpecified) {
			info.PrepareExpiredUtc = data.prepare_time;
		}
	}

	static WorldBossInfo.HistoryRank BuildWorldBossHistoryRank(pb.worldboss.RankHistory rank) {
		// Copies the four fields of the rank record one to one.
		return new WorldBossInfo.HistoryRank { WorldBossLevel = rank.world_boss_level, Damage = rank.damage, Rank = rank.rank, TotalCount = rank.total_count };
	}
	#endregion

	#region 试炼塔
	static void OnTowerUpdate(pb.tower.S_UPDATE msg) {
		// The whole TowerInfo is replaced, but only when the message carries tower data.
		if (msg.tower != null) {
			Data.PlayerDataMgr.User.TowerInfo = BuildTowerInfo(msg.tower);
		}
		ProtocolEvent.Dispatch(pb.OPCODE.TOWER_S_UPDATE, msg);
	}

	static void OnTowerReset(pb.tower.S_RESET msg) {
		// A reset replaces the whole TowerInfo in the same way as an update.
		if (msg.tower != null) {
			Data.PlayerDataMgr.User.TowerInfo = BuildTowerInfo(msg.tower);
		}
		ProtocolEvent.Dispatch(pb.OPCODE.TOWER_S_RESET, msg);
	}

	/// <summary>
	/// Progress is the highest floor cleared; the monster pack index picks the floor's pack.
	/// </summary>
	static TowerInfo BuildTowerInfo(pb.login.TowerData data) {
		// Both difficulties are always written through the indexer, so the tower lookup in
		// BuildEnemyFormationType finds both after any update. For example, normal_level 35 with
		// normal_monster_index 1 becomes Progress 35 and MonsterPackIndex 1.
		var info = new TowerInfo { ResetUtc = data.next_reset_time };
		info.Difficulty2Progress[commdef.TOWER_DIFFICULTY.TD_NORMAL] = new TowerInfo.TowerProgress { Progress = data.normal_level, MonsterPackIndex = data.normal_monster_index };
		info.Difficulty2Progress[commdef.TOWER_DIFFICULTY.TD_HARD] = new TowerInfo.TowerProgress { Progress = data.hard_level, MonsterPackIndex = data.hard_monster_index };
		return info;
	}
	#endregion

	#region 竞技场
	/// <summary>
	/// TableArenaDefense shows the error code; the saved formation arrives in S_DEFENSE_UPDATE.
	/// </summary>
	static void OnSetArenaDefense(pb.arena.S_SET_DEFENSE msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.ARENA_S_SET_DEFENSE, msg);
	}

	static void OnArenaDefenseUpdate(pb.arena.S_DEFENSE_UPDATE msg) {
		// The defense formation is replaced as a whole every time.
		Data.PlayerDataMgr.User.ArenaInfo.DefenseFormation = BuildFormation(msg.formation);
		ProtocolEvent.Dispatch(pb.OPCODE.ARENA_S_DEFENSE_UPDATE, msg);
	}

	static void OnArenaNpcUpdate(pb.arena.S_NPC_UPDATE msg) {
		if (msg.npc != null) {
			// Entries are keyed by NPC id, so an update replaces that NPC's earlier entry.
			Data.PlayerDataMgr.User.ArenaInfo.NpcId2Info[msg.npc.id] = BuildArenaNpcInfo(msg.npc);
		}
		ProtocolEvent.Dispatch(pb.OPCODE.ARENA_S_NPC_UPDATE, msg);
	}

	/// <summary>
	/// The duel list replies carry error codes for TableArenaDuel; the list itself comes in
	/// S_UPDATE_DUEL_LIST, which the table reads from the message.
	/// </summary>
	static void OnGetArenaDuelList(pb.arena.S_GET_DUEL_LIST msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.ARENA_S_GET_DUEL_LIST, msg);
	}

	static void OnArenaDuelListRefresh(pb.arena.S_REFRESH_DUEL_LIST msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.ARENA_S_REFRESH_DUEL_LIST, msg);
	}

	static void OnArenaDuelListUpdate(pb.arena.S_UPDATE_DUEL_LIST msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.ARENA_S_UPDATE_DUEL_LIST, msg);
	}

	static void OnGetArenaRevengeList(pb.arena.S_GET_REVENGE_LIST msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.ARENA_S_GET_REVENGE_LIST, msg);
	}

	static void OnGetArenaWorldRankList(pb.arena.S_GET_WORLD_RANK_LIST msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.ARENA_S_GET_WORLD_RANK_LIST, msg);
	}

	static void OnArenaWorldRankUtcUpdate(pb.arena.S_WORLD_RANK_UTC_UPDATE msg) {
		// Only the time of the next world rank refresh is stored; the ranks themselves are
		// dispatched.
		Data.PlayerDataMgr.User.ArenaInfo.NextRankRefreshUtc = msg.next_refresh_utc;
		ProtocolEvent.Dispatch(pb.OPCODE.ARENA_S_WORLD_RANK_UTC_UPDATE, msg);
	}

	static void OnArenaCurrentRankUpdate(pb.arena.S_CURRENT_HISTORY_UPDATE msg) {
		// The current, last week and highest ranks are each replaced as a whole from their history
		// message.
		Data.PlayerDataMgr.User.ArenaInfo.CurrentRank = BuildArenaHistoryRank(msg.history);
		ProtocolEvent.Dispatch(pb.OPCODE.ARENA_S_CURRENT_HISTORY_UPDATE, msg);
	}

	static void OnArenaLastWeekRankUpdate(pb.arena.S_LAST_WEEK_HISTORY_UPDATE msg) {
		Data.PlayerDataMgr.User.ArenaInfo.LastWeekRank = BuildArenaHistoryRank(msg.history);
		ProtocolEvent.Dispatch(pb.OPCODE.ARENA_S_LAST_WEEK_HISTORY_UPDATE, msg);
	}

	static void OnArenaHighestRankUpdate(pb.arena.S_HIGHEST_HISTORY_UPDATE msg) {
		Data.PlayerDataMgr.User.ArenaInfo.HighestRank = BuildArenaHistoryRank(msg.history);
		ProtocolEvent.Dispatch(pb.OPCODE.ARENA_S_HIGHEST_HISTORY_UPDATE, msg);
	}

	/// <summary>
	/// A nonzero WeeklySettleEndUtc marks the weekly settlement as running; the end clears it.
	/// </summary>
	static void OnArenaSettleStart(pb.arena.S_WEEK_SETTLE_START msg) {
		// The settlement end time is stored, so it is nonzero while the weekly settlement runs.
		Data.PlayerDataMgr.User.ArenaInfo.WeeklySettleEndUtc = msg.end_utc;
		ProtocolEvent.Dispatch(pb.OPCODE.ARENA_S_WEEK_SETTLE_START, msg);
	}

	static void OnArenaSettleEnd(pb.arena.S_WEEK_SETTLE_END msg) {
		// Setting it back to 0 marks the weekly settlement as over.
		Data.PlayerDataMgr.User.ArenaInfo.WeeklySettleEndUtc = 0;
		ProtocolEvent.Dispatch(pb.OPCODE.ARENA_S_WEEK_SETTLE_END, msg);
	}

	/// <summary>
	/// The duel and revenge formation panels build the rival's slots from the message.
	/// </summary>
	static void OnGetEnemyFormation(pb.arena.S_GET_ENEMY_FORMATION msg) {
		ProtocolEvent.Dispatch(pb.OPCODE.ARENA_S_GET_ENEMY_FORMATION, msg);
	}

	static ArenaInfo.NpcInfo BuildArenaNpcInfo(pb.common.ArenaNpc npc) {
		// The NPC id is stored as BattleId; BuildEnemyFormationType later uses that id to find the
		// NPC's row with GetArenaNpc.
		return new ArenaInfo.NpcInfo { BattleId = npc.id, RefreshUtc = npc.refresh_utc, Ready = npc.ready, Locked = npc.locked };
	}
	#endregion
}
