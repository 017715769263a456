/*
 * Fills one page of the fusion info table for the target mapped to this table id. Row one lists
 * the target's own materials. Each nonzero material then gets its own recipe drawn in one of three
 * second-level rows, in order. A table id with no target leaves the page as it was.
 */
using System.Collections.Generic;

/// <summary>
/// 卡牌合成基础界面表格
/// </summary>
public class TableCardFusionInfo : PanelTable
{
	public CardFusionTargetInfoSlot TargetInfoSlot0;
	public CardFusionMaterialInfoSlot[] MaterialInfoSlots1;
	public CardFusionMaterialInfoSlot[] MaterialInfoSlots2_0;
	public CardFusionMaterialInfoSlot[] MaterialInfoSlots2_1;
	public CardFusionMaterialInfoSlot[] MaterialInfoSlots2_2;
	protected override void OnStart()
	{
		PanelCardFusionInstruction.FusionInfo info = (m_Sheet.data as PanelCardFusionInstruction.FusionInfo);
		int targetTemplateId;
		if (info.TableId2TargetTemplateId.TryGetValue(m_TableId, out targetTemplateId))
		{
			TargetInfoSlot0.Refresh(targetTemplateId);
			MaterialInfoSlotUpdate(targetTemplateId, info.SelectedMaterialTemplateId, MaterialInfoSlots1);
			List<CardFusionMaterialInfoSlot[]> materialInfoSlotsList = new List<CardFusionMaterialInfoSlot[]>();
			materialInfoSlotsList.Add(MaterialInfoSlots2_0);
			materialInfoSlotsList.Add(MaterialInfoSlots2_1);
			materialInfoSlotsList.Add(MaterialInfoSlots2_2);
			garravex.CardFusion card = DbcManager.GetCardFusion(targetTemplateId);
			// i walks the recipe and j counts the rows filled, so zero entries don't use up a row;
			// e.g. materials [101, 0, 205] put 101 in row 0 and 205 in row 1.
			for (int i = 0, j = 0; i < card.material_card_template_id.Length; i++)
			{
				// At most three materials get a second-level row; any later ones are not shown.
				if (j >= materialInfoSlotsList.Count)
					break;
				if (card.material_card_template_id[i] == 0)
					continue;
				MaterialInfoSlotUpdate(card.material_card_template_id[i], info.SelectedMaterialTemplateId, materialInfoSlotsList[j]);
				j++;
			}
		}
	}
	/// <summary>
	/// Draws a card's recipe into a slot array, showing every material at the birth star of the
	/// card being made and marking the one that matches the selected material.
	/// </summary>
	private void MaterialInfoSlotUpdate(int cardTemplateId, int selectedMaterialTemplateId, CardFusionMaterialInfoSlot[] materialInfoSlots)
	{
		garravex.CardFusion cardFusion = DbcManager.GetCardFusion(cardTemplateId);
		// A card with no recipe leaves its row untouched, as a base material has nothing to list.
		if (cardFusion == null)
			return;
		garravex.Card targetCard = DbcManager.GetCard(cardTemplateId);
		for (int i = 0, j = 0; i < cardFusion.material_card_template_id.Length; i++)
		{
			// Zero ids are skipped without using a slot; materials past the last slot are dropped,
			// and slots past the last material are not refreshed.
			if (j >= materialInfoSlots.Length)
				break;
			if (cardFusion.material_card_template_id[i] == 0)
				continue;
			materialInfoSlots[j].Refresh(
				cardFusion.material_card_template_id[i],
				targetCard.born_star,
				cardFusion.material_card_template_id[i] == selectedMaterialTemplateId	//是否被选中
				);
			j++;
		}
	}
}
