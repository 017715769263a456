/*
 * Chains the city screen's startup popups. Each procedure opens its panel when the player has
 * something pending, and otherwise switches at once to the next step. Once a panel is shown,
 * OnUpdate waits until GameUI is empty and then moves on. The order is sign-in, evolve reward,
 * weekly arena reward, weekly guild battle reward, world boss reward, then battle jump, which ends
 * the chain through SwitchProcedureEnd. Every step keeps the controller it was built with and
 * passes it to the next step.
 */
using commdef;
using garravex;

public abstract class CityProcedure : Procedure
{
	protected CityController mController;

	public CityProcedure(CityController controller)
	{
		// Logs the concrete procedure type whenever a step is constructed.
		UnityEngine.Debugger.Log("当前City过程：" + this.GetType());
		mController = controller;
	}
}

public class CityProcedureBattleJump : CityProcedure
{
	public CityProcedureBattleJump(CityController controller) : base(controller) { }
	
	protected override void OnStart()
	{
		// CityUI需要打开的UI
		if(null != Singleton<GameUICache>.Instance.BattleJump)
		{
			GameUICache.Node toOpenUI = Singleton<GameUICache>.Instance.BattleJump;
			// The cached node is cleared before the panel opens, so the same panel is not opened
			// again the next time this step runs.
			Singleton<GameUICache>.Instance.BattleJump = null;

			if(null != toOpenUI)
			{
				GameUI.Open(toOpenUI.PanelId, toOpenUI.ParamList);
			}
		}
		else
		{
			// With nothing cached, the chain ends here without opening any panel.
			mController.SwitchProcedureEnd();
		}
	}

	protected override void OnEnd()
	{
	}

	protected override void OnUpdate()
	{
		if(true == GameUI.Empty())
		{
			mController.SwitchProcedureEnd();
		}
	}
}

public class CityProcedureEvolveReward : CityProcedure
{
	public CityProcedureEvolveReward(CityController controller) : base(controller) { }
	
	protected override void OnStart()
	{
		EVOLVE_CATEGORY category = GetUnsignedInEvolveCategory();
		if(EVOLVE_CATEGORY.EC_NONE != category)
		{
			GameUI.Open(PanelId.evolve_reward, new object[]{category});
		}
		else
		{
			mController.SwitchProcedure(new CityProcedureWeeklyArenaReward(mController));
		}
	}

	protected override void OnEnd()
	{
	}

	protected override void OnUpdate()
	{
		// Opens the reward panel again while any category still has an unsigned reward, so each
		// closed panel is followed by the next pending one before the chain moves on.
		if(true == GameUI.Empty())
		{
			EVOLVE_CATEGORY category = GetUnsignedInEvolveCategory();
			if(EVOLVE_CATEGORY.EC_NONE != category)
			{
				GameUI.Open(PanelId.evolve_reward, new object[]{category});
			}
			else
			{
				mController.SwitchProcedure(new CityProcedureWeeklyArenaReward(mController));
			}
		}
	}

	/// <summary>
	/// Scans categories from EC_FIRST_5_STAR up to but not including EC_MAX and returns the first
	/// one whose reward list has an entry not yet signed in. Categories with no info are skipped,
	/// and EC_NONE means nothing is pending.
	/// </summary>
	private EVOLVE_CATEGORY GetUnsignedInEvolveCategory()
	{
		for(EVOLVE_CATEGORY category = EVOLVE_CATEGORY.EC_FIRST_5_STAR; category < EVOLVE_CATEGORY.EC_MAX; category += 1)
		{
			EvolveRewardInfo evolveRewardInfo;
			if(true == Data.PlayerDataMgr.User.EvolveCategory2RewardInfo.TryGetValue(category, out evolveRewardInfo))
			{
				for(int i = 0; i < evolveRewardInfo.RewardInfoList.Count; i ++)
				{
					if(false == evolveRewardInfo.RewardInfoList[i].SignedIn)
					{
						return category;
					}
				}
			}
		}

		return EVOLVE_CATEGORY.EC_NONE;
	}
}

public class CityProcedureSignIn : CityProcedure
{
	public CityProcedureSignIn(CityController controller) : base(controller) { }

	protected override void OnStart()
	{
		// Opens the sign-in panel only when a sign-in record exists and is not signed in; a null
		// record goes straight on to evolve rewards.
		if (null != Data.PlayerDataMgr.User.SignIn
		    && false == Data.PlayerDataMgr.User.SignIn.SignedIn)
		{
			GameUI.Open(PanelId.sign_in);
		}
		else
		{
			mController.SwitchProcedure(new CityProcedureEvolveReward(mController));
		}
	}

	protected override void OnEnd()
	{
	}

	protected override void OnUpdate()
	{
		if(true == GameUI.Empty())
		{
			mController.SwitchProcedure(new CityProcedureEvolveReward(mController));
		}
	}
}

public class CityProcedureWeeklyArenaReward : CityProcedure
{
	public CityProcedureWeeklyArenaReward(CityController controller) : base(controller) { }

	protected override void OnStart()
	{
		// A reward level of AL_NONE means there is no weekly arena reward to show.
		if (commdef.ARENA_LEVEL.AL_NONE != Data.PlayerDataMgr.User.WeeklyArenaRewardLevel)
		{
			GameUI.Open(PanelId.weekly_arena_reward);
		}
		else
		{
			mController.SwitchProcedure(new CityProcedureWeeklyGuildBattleReward(mController));
		}
	}
	
	protected override void OnEnd()
	{
	}
	
	protected override void OnUpdate()
	{
		if(true == GameUI.Empty())
		{
			mController.SwitchProcedure(new CityProcedureWeeklyGuildBattleReward(mController));
		}
	}
}

public class CityProcedureWeeklyGuildBattleReward : CityProcedure
{
	public CityProcedureWeeklyGuildBattleReward(CityController controller) : base(controller) { }

	protected override void OnStart()
	{
		if(null != Data.PlayerDataMgr.User.WeeklyGuildBattleRewardInfo)
		{
			GameUI.Open(PanelId.weekly_guild_battle_reward);
		}
		else
		{
			mController.SwitchProcedure(new CityProcedureWorldBossReward(mController));
		}
	}
	
	protected override void OnEnd()
	{
	}
	
	protected override void OnUpdate()
	{
		if(true == GameUI.Empty())
		{
			mController.SwitchProcedure(new CityProcedureWorldBossReward(mController));
		}
	}
}

public class CityProcedureWorldBossReward : CityProcedure
{
	public CityProcedureWorldBossReward(CityController controller) : base(controller) { }

	protected override void OnStart()
	{
		if(commdef.WORLD_BOSS_LEVEL.WBL_NONE != Data.PlayerDataMgr.User.WorldBossRewardLevel)
		{
			GameUI.Open(PanelId.world_boss_reward);
		}
		else
		{
			mController.SwitchProcedure(new CityProcedureBattleJump(mController));
		}
	}
	
	protected override void OnEnd()
	{
	}
	
	protected override void OnUpdate()
	{
		if(true == GameUI.Empty())
		{
			mController.SwitchProcedure(new CityProcedureBattleJump(mController));
		}
	}
}
