/*
 * Runs the opening stage of a card fusion: it hides the main panel, shows the target and material
 * cards on the fusion animator, plays the prepare clip and sends the combine request to the
 * server. Two things must both happen before it moves on: the clip has to finish by the clock, and
 * the server reply must set a nonzero result template id. OnUpdate polls for both and only then
 * switches to the fusion stage. On an error reply the panel is restored, the procedure is cleared
 * and an alert names the reason.
 */
using static Data;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 合成前摇
/// </summary>
public class CardFusionProcedurePrepare : CardFusionProcedure
{
	#region 属性及字段

	/// <summary>
	/// 目标卡牌
	/// </summary>
	private int mTargetCardTemplateId;
	/// <summary>
	/// 素材卡牌列表
	/// </summary>
	private List<int> mMaterialList;

	/// <summary>
	/// Result template id from a successful reply; 0 means no reply yet, which keeps OnUpdate
	/// waiting.
	/// </summary>
	private int mFusionCardTemplateId;
	/// <summary>
	/// 前摇结束时间
	/// </summary>
	private float mEndTime;

	#endregion
	#region 生命周期

	public CardFusionProcedurePrepare(PanelCardFusion manager, int targetCardTemplateId, List<int> materialList)
		: base(manager)
	{
		mTargetCardTemplateId = targetCardTemplateId;
		mMaterialList = materialList;
	}
	protected override void OnStart()
	{
		// The handler is registered before the request is sent, so the reply cannot arrive before
		// anything is listening for it.
		RegisterProtocolEvent<pb.card.S_COMBINE>(pb.OPCODE.CARD_S_COMBINE, OnCardFusion);
		//隐藏主面板
		mManager.MainContainer.SetActive(false);
		//开始播放合成动画
		mManager.FusionAnimator.gameObject.SetActive(true);
		// The visuals are filled in while the animator is active and before the clip starts, so
		// the first frame already shows the right cards.
		SetMaterial(mTargetCardTemplateId, mMaterialList);
		// The end time is the current time plus the clip length, e.g. a 2.5 s clip started at t=10
		// gives 12.5.
		mEndTime = Time.time + common.Logic.GetAnimationLength(mManager.FusionAnimator, "card_fusion_prepare");
		mManager.FusionAnimator.Play("card_fusion_prepare", 0, 0);
		//发送合成请求
		pb.card.C_COMBINE msg = new pb.card.C_COMBINE();
		msg.target_card_template = mTargetCardTemplateId;
		for (int i = 0; i < mMaterialList.Count; i++)
		{
			// Material ids are copied one by one into the repeated field, in list order.
			msg.material_card_id.Add(mMaterialList[i]);
		}
		Session.SendMessage(pb.OPCODE.CARD_C_COMBINE, msg);
	}
	protected override void OnUpdate()
	{
		//在动作播放完毕后才可以开始切换后续动画，否则动画会乱掉
		if (Time.time >= mEndTime && mFusionCardTemplateId != 0)
		{
			// Both conditions are needed: leaving on the reply alone would cut the prepare clip
			// short, and leaving on the timer alone would have no result card to show.
			mManager.SwitchProcedure(new CardFusionProcedureFusion(mManager, mFusionCardTemplateId));
		}
	}
	protected override void OnEnd()
	{

	}

	#endregion
	#region 帮助函数

	/// <summary>
	/// 合成卡牌返回
	/// </summary>
	private void OnCardFusion(pb.card.S_COMBINE msg)
	{
		if (msg.error_code == pb.card.S_COMBINE.ERROR_CODE.SUCCESS)
		{
			// On success the target and material slots are reset to empty, so the panel shows no
			// leftover selection when it comes back.
			mManager.FusionTargetSlot.Refresh(0);
			for (int i = 0; i < mManager.MaterialSlots.Length; i++)
			{
				mManager.MaterialSlots[i].Refresh(0, 0);
			}
			//开始新的合成
			mFusionCardTemplateId = msg.template_id;
		}
		else //合成失败
		{
			//显示主面板
			mManager.MainContainer.SetActive(true);
			//隐藏合成动画
			mManager.FusionAnimator.gameObject.SetActive(false);
			// Clearing the procedure ends this stage, so OnUpdate stops polling after a failure.
			mManager.SwitchProcedure(null);
			//服务器返回错误时显示message提示玩家
			switch (msg.error_code)
			{
				case pb.card.S_COMBINE.ERROR_CODE.NOT_ENOUGH_GOLD:
					GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_gold_not_enough));
					break;
				case pb.card.S_COMBINE.ERROR_CODE.INVALID_TARGET_CARD_TEMPLATE:
					GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_fusion_target_not_exsit));
					break;
				case pb.card.S_COMBINE.ERROR_CODE.NOT_ENOUGH_MATERIAL:
				// Two material errors share one message because both mean the chosen materials
				// cannot be used.
				case pb.card.S_COMBINE.ERROR_CODE.MATERIAL_NOT_EXISTS:
					GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_no_fusion_material));
					break;
				case pb.card.S_COMBINE.ERROR_CODE.MATERIAL_BE_MAIN_CARD:
					GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_main_card_cannot_been_material));
					break;
				case pb.card.S_COMBINE.ERROR_CODE.MATERIAL_IN_ARENA_DEFENSE:
					GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_defense_card_cannot_been_material));
					break;
				case pb.card.S_COMBINE.ERROR_CODE.MATERIAL_LOCKED:
					GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_locked_card_cannot_been_material));
					break;
				case pb.card.S_COMBINE.ERROR_CODE.MATERIAL_NEED_MAX_LEVEL:
					GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_fusion_material_must_be_max_level));
					break;
				case pb.card.S_COMBINE.ERROR_CODE.MATERIAL_NEED_AWAKENED:
				case pb.card.S_COMBINE.ERROR_CODE.MATERIAL_WRONG_STAR:
					garravex.Card card = DbcManager.GetCard(mTargetCardTemplateId);
					// The star error message is filled with the target card's birth star, which is
					// the star the materials are expected to have.
					GameUI.Open(garravex.PanelId.alert, string.Format(DbcManager.GetUIText(garravex.UIText.alert_card_fusion_material_star_error), card.born_star));
					break;
				default:
					GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_unknow_error));
					// Codes without their own case still get a generic alert, and the raw code is
					// logged.
					Debugger.LogError("卡牌合成失败，错误码：" + msg.error_code);
					break;
			}
		}
	}
	/// <summary>
	/// Shows the target card's school background and portrait, then fills up to four material slots
	/// from the player's bag entries.
	/// </summary>
	private void SetMaterial(int targetCardTemplateId, List<int> materialList)
	{
		garravex.Card cardInfo = DbcManager.GetCard(targetCardTemplateId);
		mManager.FusionAvatarBackground.sprite = common.Logic.LoadSprite("Prefab/Image", "card_school_bg_" + (int)cardInfo.school);
		mManager.FusionAvatarBackground.SetNativeSize();
		mManager.FusionAvatar.sprite = common.Logic.LoadSprite("Prefab/Card", cardInfo.image);
		mManager.FusionAvatar.SetNativeSize();

		List<CardSlot> slotsList = new List<CardSlot>();
		slotsList.Add(mManager.FusionMaterial012[0]);
		slotsList.Add(mManager.FusionMaterial012[1]);
		slotsList.Add(mManager.FusionMaterial012[2]);
		// The fourth material slot is a separate field, so the list puts the three array slots and
		// this one into a single index order.
		slotsList.Add(mManager.FusionMaterial3);
		for (int i = 0; i < materialList.Count; ++i)
		{
			// Materials beyond the four slots are not displayed.
			if (i < slotsList.Count)
			{
				CardInfo info = PlayerDataMgr.User.CardId2BagCardInfo[materialList[i]];
				slotsList[i].Refresh(info.TemplateId, info.Star, info.Awakened, info.Level, false);
			}
		}
	}
	#endregion
}
