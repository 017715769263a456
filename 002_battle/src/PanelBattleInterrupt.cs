/*
 * Shows a popup when the server interrupts a battle: the message depends on the interrupt type
 * passed when the panel opens, and OK loads the city scene. OnStart adds the button listener and
 * then reads that type into mInterruptType, which OnOkClick reads to decide where the city should
 * jump to.
 */
using pb;
using garravex;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PanelBattleInterrupt : PanelPopupLittle
{
	public Text Content;
	public Button OkBtn;
	public Text OkBtnName;

	private pb.battle.S_INTERRUPT.INTERRUPT_TYPE mInterruptType;

	protected override void OnStart()
	{
		OkBtnName.text = DbcManager.GetUIText(UITextTitle.btn_ok);
		OkBtn.onClick.AddListener(OnOkClick);

		InvokeArgs<pb.battle.S_INTERRUPT.INTERRUPT_TYPE>(OnOpen);
	}

	private void OnOpen(pb.battle.S_INTERRUPT.INTERRUPT_TYPE type)
	{
		mInterruptType = type;

		switch (mInterruptType)
		{
		case pb.battle.S_INTERRUPT.INTERRUPT_TYPE.ARENA_WEEK_SETTLE:
			Content.text = DbcManager.GetUIText(UIText.popup_arena_weekly_settle);
			break;

		case pb.battle.S_INTERRUPT.INTERRUPT_TYPE.GUILD_WAR_SETTLE:
			Content.text = DbcManager.GetUIText(UIText.alert_guild_battle_ended);
			break;
		}

		// If the text is wider than its rect it will wrap onto several lines, and only then does
		// the alignment switch to middle-left.
		if (Content.preferredWidth > Content.rectTransform.rect.width)
		{
			Content.alignment = TextAnchor.MiddleLeft;
		}
	}

	private void OnOkClick()
	{
		switch (mInterruptType)
		{
		case pb.battle.S_INTERRUPT.INTERRUPT_TYPE.ARENA_WEEK_SETTLE:
			Singleton<GameUICache>.Instance.BattleJump = new GameUICache.Node
			{
				PanelId = PanelId.map,
				ParamList = new object[] { garravex.PanelId.arena }
			};
			break;

		// A guild war settle leaves BattleJump as it is, while any unlisted type clears it.
		case pb.battle.S_INTERRUPT.INTERRUPT_TYPE.GUILD_WAR_SETTLE:
			break;

		default:
			Singleton<GameUICache>.Instance.BattleJump = null;
			break;
		}

		SceneLoader.Load(SceneType.city, SceneType.nil);
	}
}
