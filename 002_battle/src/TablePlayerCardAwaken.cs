/*
 * Shows the awakening tab for the pb.common.Card in the sheet data, redrawing on both show and
 * data change. An unawakened card shows its current slot, an arrow and the awakened version. An
 * awakened card hides the before state and shows the completed label. The instruction block is
 * always set from the template ID.
 */
using UnityEngine;
using UnityEngine.UI;
using garravex;
using static Data;

/// <summary>
/// 卡牌觉醒
/// </summary>
public class TablePlayerCardAwaken : PanelTable
{
    public CardSlot NormalCardSlot;
    public CardSlot AwakenCardSlot;

    public Image AwakenArrow;

    public AwakenInstruction AwakenInstruction;

    public Text Instruction1;
    public Text Instruction2;
    public Text AwakenCompleted;

    protected override void OnStart()
    {
        Instruction1.text = DbcManager.GetUIText(UIText.text_base_ability_will_improve_sharply);
        AwakenCompleted.text = DbcManager.GetUIText(UIText.text_awaken_completed);
    }

    protected override void OnTableShow()
    {
        CardUpdate(m_Sheet.data as pb.common.Card);
    }

    protected override void OnTableDataChanged()
    {
        CardUpdate(m_Sheet.data as pb.common.Card);
    }

    private void CardUpdate(pb.common.Card card)
    {
        // Null or non-Card sheet data leaves the display as it was.
        if (null == card)
        {
            return;
        }

        if (card.awakened)
        {
            NormalCardSlot.gameObject.SetActive(false);
            AwakenArrow.gameObject.SetActive(false);
            AwakenCompleted.gameObject.SetActive(true);
        }
        else
        {
			NormalCardSlot.Refresh(card.template_id, card.star, card.awakened, 0, false);
            NormalCardSlot.gameObject.SetActive(true);
            AwakenArrow.gameObject.SetActive(true);
            AwakenCompleted.gameObject.SetActive(false);
        }
        AwakenCardSlot.gameObject.SetActive(true);
		// Drawn with the awakened flag forced to true, so it always previews the result.
		AwakenCardSlot.Refresh(card.template_id, card.star, true, 0, false);
        this.AwakenInstruction.Set(card.template_id);
    }
}
