/*
 * Renders one row of the ticket list, showing the ticket's card, its name and the owned count.
 * Refresh stores the card template id, and OnUseClick sends a use request for that id.
 */
using UnityEngine;
using UnityEngine.UI;
using garravex;
using pb;
using static Data;

public class SecretTicketCell : ScrollCell
{
	public SecretTicketSlot SecretTicketSlot;
	public Text TicketName;
	public Text OwnCountText;
	public Text OwnCount;
	public Button UseBtn;
	public Text UseBtnName;
	
	int mSecretTicketCardTemplateId;
	
	void Start()
	{
		OwnCountText.text = DbcManager.GetUIText(UIText.text_own_count);
		UseBtnName.text = DbcManager.GetUIText(UIText.btn_use);
		
		UseBtn.onClick.AddListener(OnUseClick);
	}
	
	public void Refresh(int secretTicketCardTemplateId)
	{
		mSecretTicketCardTemplateId = secretTicketCardTemplateId;
		Card dbcCard = DbcManager.GetCard(mSecretTicketCardTemplateId);
		SecretTicketSlot.Refresh(mSecretTicketCardTemplateId, dbcCard.born_star);
		TicketName.text = DbcManager.GetGlobalText(dbcCard.name_lang_id);
		int count;
		// If the map has no entry for this id, TryGetValue leaves count at 0, so the row shows
		// "0".
		PlayerDataMgr.User.CardTemplateId2SecretTicketCount.TryGetValue(mSecretTicketCardTemplateId, out count);
		OwnCount.text = count.ToString();
	}
	
	void OnUseClick()
	{
		// A guild id of 0 counts as not being in a guild: an alert is shown and no request is
		// sent.
		if (PlayerDataMgr.User.GuildInfo.Id == 0)
		{
			GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_not_in_guild));
		}
		else
		{
			Session.SendMessage(OPCODE.USER_C_USE_SECRET_TICKET, new pb.user.C_USE_SECRET_TICKET { card_template = mSecretTicketCardTemplateId });
		}
	}
}
