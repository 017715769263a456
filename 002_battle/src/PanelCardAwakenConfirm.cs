/*
 * Confirmation dialog for awakening a card. It is opened with a CardInfo and shows what the
 * awakening grants, followed by a fixed line of text. On OK it checks locally that the user holds
 * enough magic essence and school-matched essence for the card's born star. It sends C_AWAKEN only
 * if nothing is short, and otherwise shows the material alert. The server's reply is handled in
 * PanelCard, not here.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;
using pb;
using pb.card;

public class PanelCardAwakenConfirm : PanelConfirm
{
	private CardInfo mCardInfo;
    
	protected override void OnBegin()
	{
		InvokeArgs<CardInfo> (OnOpen);
	}

	private void OnOpen(CardInfo cardInfo){
		mCardInfo = cardInfo;		
		SetContent (GetAwakenDesc (mCardInfo) + "\n" + DbcManager.GetUIText (garravex.UIText.text_base_ability_will_improve_sharply));
	}

	private string GetAwakenDesc(CardInfo cardInfo){
		garravex.Card card = DbcManager.GetCard(cardInfo.TemplateId);
		garravex.AwakenEffectDesc effectDesc = DbcManager.GetAwakenEffectDesc (card.normal_data.awaken_effect);
		// Spell effects use the description as it is. Speed inserts the raw param, and the percent
		// effects format param through Percent with at most one decimal. Any other effect yields
		// an empty string, so the content then starts with a blank line.
		switch( card.normal_data.awaken_effect ){
		case garravex.AwakenEffect.new_leader_spell:
		case garravex.AwakenEffect.new_spell:
		case garravex.AwakenEffect.up_spell:
			return DbcManager.GetGlobalText (effectDesc.desc_lang_id);
		case garravex.AwakenEffect.increase_speed:
			return string.Format(DbcManager.GetGlobalText (effectDesc.desc_lang_id), effectDesc.param);
		case garravex.AwakenEffect.increase_accuracy_percent:
		case garravex.AwakenEffect.increase_resistanse_percent:
		case garravex.AwakenEffect.increase_crit_rate_percent:
			return string.Format(DbcManager.GetGlobalText (effectDesc.desc_lang_id), common.Logic.Percent(effectDesc.param, "0.#"));
		}
		return string.Empty;
	}

	private int EssenceCount(commdef.AWAKEN_MATERIAL type, commdef.ESSENCE_LEVEL level){
		Dictionary<commdef.ESSENCE_LEVEL, int> level2Count;
		
		int material;
		// Two-level lookup, by material type and then by level; a missing type or level counts as
		// 0.
		if (Data.PlayerDataMgr.User.AwakenMaterialType2Count.TryGetValue (type, out level2Count) 
		    &&
		    level2Count.TryGetValue (level, out material)) {
			return material;
		}
		return 0;
	}

	private bool IsEssenceLack(CardInfo cardInfo){
		garravex.Card card = DbcManager.GetCard(cardInfo.TemplateId);

		commdef.AWAKEN_MATERIAL type = commdef.AWAKEN_MATERIAL.ESSENCE_MAGIC;
		// Checks levels from HIGH up to 3, the loop bound. Levels that require 0 are skipped, and
		// the first shortfall returns true at once.
		for (int i = (int)commdef.ESSENCE_LEVEL.HIGH; i < 4; ++i) {
			int material = DbcManager.GetAwakenMaterialCount (card.born_star, type, (commdef.ESSENCE_LEVEL)i);
			if (0 < material) {
				int essenceCount = EssenceCount (type, (commdef.ESSENCE_LEVEL)i);
				if (essenceCount < material) {
					return true;
				}
			}
		}
		
		// The second pass uses the essence that matches the card's school. An unhandled school
		// falls back to ESSENCE_NONE and logs an error.
		switch (card.school) {
		case commdef.SCHOOL.SCH_FIRE:
			type = commdef.AWAKEN_MATERIAL.ESSENCE_FIRE;
			break;
		case commdef.SCHOOL.SCH_WATER:
			type = commdef.AWAKEN_MATERIAL.ESSENCE_WATER;
			break;
		case commdef.SCHOOL.SCH_WOOD:
			type = commdef.AWAKEN_MATERIAL.ESSENCE_WOOD;
			break;
		case commdef.SCHOOL.SCH_LIGHT:
			type = commdef.AWAKEN_MATERIAL.ESSENCE_LIGHT;
			break;
		case commdef.SCHOOL.SCH_DARK:
			type = commdef.AWAKEN_MATERIAL.ESSENCE_DARK;
			break;
		default:
			type = commdef.AWAKEN_MATERIAL.ESSENCE_NONE;
			UnityEngine.Debugger.LogError("PanelCardAwakenConfirm，卡牌属性类型未处理：" + card.school);
			break;
		}
		
		for (int i = (int)commdef.ESSENCE_LEVEL.HIGH; i < 4; ++i) {
			int material = DbcManager.GetAwakenMaterialCount (card.born_star, type, (commdef.ESSENCE_LEVEL)i);
			if (0 < material) {
				int essenceCount = EssenceCount (type, (commdef.ESSENCE_LEVEL)i);
				if (essenceCount < material) {
					return true;
				}
			}
		}
		return false;
	}

	protected override void OnOkClick()
	{
		// The dialog closes before the check, so on a shortfall only the alert remains on screen.
		GameUI.Close (this.DbcPanel.id);
		if (this.IsEssenceLack (this.mCardInfo)) {
			GameUI.Open (garravex.PanelId.alert, DbcManager.GetUIText (garravex.UIText.alert_material_not_enough));
			return;
		}
		Session.SendMessage<C_AWAKEN> (OPCODE.CARD_C_AWAKEN, new C_AWAKEN (){
			card_id = this.mCardInfo.Id
		});
	}
	
	protected override void OnCancelClick()
	{
		GameUI.Close (this.DbcPanel.id);
	}
}
