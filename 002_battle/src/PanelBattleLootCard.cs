/*
 * Popup showing one card dropped from a battle chest; OK closes it. The LootCard argument is read
 * in OnPreStart. The first field that is set decides the view, checked in this order: template id,
 * rainbow star, demon flag. If none is set, the detail is not refreshed.
 */
using pb;
using garravex;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PanelBattleLootCard : PanelPopupLarge
{
	public BaseCardDetail LootCardDetail;
	public Button OkBtn;
	public Text OkBtnName;

	protected override void OnPreStart()
	{
		OkBtnName.text = DbcManager.GetUIText(UITextTitle.btn_ok);

		InvokeArgs<LootCard>(OnOpen);
	}

	protected override void OnStart()
	{
		OkBtn.onClick.AddListener(OnOkClick);
	}

	private void OnOpen(LootCard lootICard)
	{
		if (lootICard.CardTemplateId != 0)
		{
			LootCardDetail.RefreshNormalCard(lootICard.CardTemplateId, false, 0, true);
		}
		else if (lootICard.RainbowCardStar != 0)
		{
			LootCardDetail.RefreshRainbowCard(lootICard.RainbowCardStar);
		}
		else if (lootICard.IsDemonCard)
		{
			LootCardDetail.RefreshDemonCard();
		}
	}

	private void OnOkClick()
	{
		GameUI.Close(mDbcPanel.id);
	}
}
