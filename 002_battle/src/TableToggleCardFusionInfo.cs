/*
 * Draws the tab toggle for one fusion target: the target card at its birth star, with a shine when
 * that target is in the selected set.
 */
using UnityEngine;

/// <summary>
/// 卡牌合成功能选择界面toggle表格
/// </summary>
public class TableToggleCardFusionInfo : TableToggle
{
	public CardSlot CardSlot;
	public GameObject SelectedShine;
	void Start()
	{
		PanelCardFusionInstruction.FusionInfo info = (m_Sheet.data as PanelCardFusionInstruction.FusionInfo);
		int targetTemplateId;
		if (info.TableId2TargetTemplateId.TryGetValue(m_TableId, out targetTemplateId))
		{
			garravex.Card card = DbcManager.GetCard(targetTemplateId);
			// The tab shows the template at its birth star, not awakened, at level 0 and without
			// the max-level flag.
			CardSlot.Refresh(targetTemplateId, card.born_star, false, 0, false);
			SelectedShine.SetActive(info.SelectedTargetTemplateIds.Contains(targetTemplateId));
		}
	}
}
