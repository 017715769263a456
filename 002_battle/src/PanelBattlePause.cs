/*
 * Pause overlay for a running battle. OnOpen receives the battle, the in-battle settings button
 * and a screen point. It pauses the battle and hides that button, and OnDestroy resumes the
 * battle. A copy of the settings button is placed over the original at the end of the frame, and
 * the menu animates from the given point. Closing shows the original button again. Giving up opens
 * a confirmation panel, and the server's S_GIVE_UP reply is handled here.
 */
using pb;
using garravex;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PanelBattlePause : PanelNormal
{
	public Animator AnimatorCtrl;

	public RectTransform BattleSettingPoint;

	public DungeonBossSetting DungeonBossSetting;

	public DeathBossSetting DeathBossSetting;

	public UIToggle BossSettingToggle;

	public Button GiveUpBtn;
	public Text GiveUpBtnName;

	public Button BattleSettingBtn;

	public Button CloseBtn;

	private battle.Battle mBattle;

	private Transform mBattleSettingBtn;

	void OnDestroy()
	{
		mBattle.Resume();
	}

	protected override void OnStart()
	{
		RegisterProtocolEvent<pb.battle.S_GIVE_UP>(OPCODE.BATTLE_S_GIVE_UP, OnGiveUp);

		BossSettingToggle.isOn = false;
		BossSettingToggle.SetName(DbcManager.GetUIText(UIText.btn_boss_battle));

		GiveUpBtnName.text = DbcManager.GetUIText(UIText.btn_give_up);
		// Newbie battles grey out the give-up label, matching OnGiveUpClick, which refuses to give
		// up in them.
		if (Data.BattleDataMgr.Data.IsNewbieBattle)
		{
			GiveUpBtnName.color = new Color(111f / 255, 111f / 255, 111f / 255);
		}

		BossSettingToggle.onValueChanged.AddListener(OnBossSettingChanged);
		GiveUpBtn.onClick.AddListener(OnGiveUpClick);
		BattleSettingBtn.onClick.AddListener(OnBattleSettingClick);
		CloseBtn.onClick.AddListener(OnCloseClick);

		DungeonBossSetting.gameObject.SetActive(false);
		DeathBossSetting.gameObject.SetActive(false);

		switch (Data.BattleDataMgr.Data.BattleType)
		{
		case commdef.BATTLE_TYPE.PVE_DUNGEON:
		{
			// Dungeon battles get a menu height of 120 instead of 70, along with the boss setting
			// toggle.
			BattleSettingPoint.sizeDelta = new Vector2(BattleSettingPoint.sizeDelta.x, 120);
			BossSettingToggle.gameObject.SetActive(true);
		}
		break;

		default:
		{
			BossSettingToggle.gameObject.SetActive(false);
			BattleSettingPoint.sizeDelta = new Vector2(BattleSettingPoint.sizeDelta.x, 70);
		}
		break;
		}

		// The argument order must match OnOpen: battle, settings button, menu position.
		InvokeArgs<battle.Battle, Transform, Vector3>(OnOpen);
	}

	private void OnOpen(battle.Battle battle, Transform battleSettingBtn, Vector3 battleSettingPoint)
	{
		mBattle = battle;
		mBattleSettingBtn = battleSettingBtn;

		mBattle.Pause();

		mBattleSettingBtn.gameObject.SetActive(false);
		BattleSettingBtn.gameObject.SetActive(false);
		BattleSettingPoint.gameObject.SetActive(false);
		StartCoroutine(SetBattleSettingPosition(battleSettingPoint));
	}

	private void OnGiveUp(pb.battle.S_GIVE_UP msg)
	{
		switch (msg.error_code)
		{
		case pb.battle.S_GIVE_UP.ERROR_CODE.OK:
		{
			// The stage index is stored and the panel closes even when the reply does not mark it
			// as specified; that case is only logged.
			Data.BattleDataMgr.GiveUpStageIndex = msg.stage_index;

			OnCloseClick();

			if (!msg.stage_indexSpecified)
			{
				Debugger.LogError("放弃战斗成功，但stage_indexSpecified为false");
			}
		}
		break;

		case pb.battle.S_GIVE_UP.ERROR_CODE.NOT_IN_BATTLE:

			GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_battle_has_finished));

			break;

		default:

			GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_unknow_error));

			Debugger.LogError("放弃战斗失败，错误码：" + msg.error_code);

			break;
		}
	}

	private IEnumerator SetBattleSettingPosition(Vector3 battleSettingPoint)
	{
		// Both elements stay hidden until the end of the frame. They are then moved to the
		// original button's position and the given point, and the animation plays from time 0.
		yield return new WaitForEndOfFrame();

		BattleSettingBtn.gameObject.SetActive(true);
		BattleSettingBtn.transform.position = mBattleSettingBtn.position;

		BattleSettingPoint.gameObject.SetActive(true);
		BattleSettingPoint.position = battleSettingPoint;

		AnimatorCtrl.Play("battle_setting", 0, 0f);
	}

	/// <summary>
	/// Only dungeon battles open a boss panel: death dungeons get the death setting and other
	/// dungeons the normal one. Switching the toggle off hides both.
	/// </summary>
	private void OnBossSettingChanged(bool val, object data)
	{
		if (val)
		{
			switch (Data.BattleDataMgr.Data.BattleType)
			{
			case commdef.BATTLE_TYPE.PVE_DUNGEON:

				DungeonBattle dungeonBattle = DbcManager.GetDungeonBattle(Data.BattleDataMgr.Data.BattleId);

				if (dungeonBattle.dungeon_type == commdef.DUNGEON_TYPE.D_DEATH)
				{
					this.DeathBossSetting.gameObject.SetActive(true);
				}
				else
				{
					this.DungeonBossSetting.gameObject.SetActive(true);
				}
				break;
			default:
				Debugger.LogError("PanelBattlePause，BOSS设置战斗类型未处理：" + Data.BattleDataMgr.Data.BattleType);
				break;
			}
		}
		else
		{
			this.DungeonBossSetting.gameObject.SetActive(false);
			this.DeathBossSetting.gameObject.SetActive(false);
		}
	}

	private void OnGiveUpClick()
	{
		if (Data.BattleDataMgr.Data.IsNewbieBattle)
		{
			GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_cannot_give_up_newbie_battle));
		}
		else
		{
			GameUI.Open(PanelId.battle_give_up);
		}
	}

	private void OnBattleSettingClick()
	{
		// Pressing the copied settings button acts the same as closing.
		OnCloseClick();
	}

	private void OnCloseClick()
	{
		// Closing shows again the original settings button that OnOpen hid.
		GameUI.Close(DbcPanel.id);

		mBattleSettingBtn.gameObject.SetActive(true);
	}
}
