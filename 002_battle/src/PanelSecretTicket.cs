/*
 * Lists the secret tickets the player holds, one scroll cell per card template id, and reports the
 * result of using one. OnPreStart fills the labels and hides the empty-list text. OnStart
 * registers the ticket-update and use-result handlers, builds the sorted id list and sizes a
 * ScrollOptimizer1 to it. Update then drives the optimizer each frame. A ticket update rebuilds
 * the list and refreshes the cells, and the cell callbacks read ids from that same list by index.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using static Data;
using pb;
using garravex;
using common;

public class PanelSecretTicket : PanelPopupLarge
{
	public Text PanelName;
	public ScrollRect TicketScroll;
	public UIGridLayoutGroup GridLayoutGroup;
	public Text NoSecretTicketText;
	public Button HelpBtn;
	public Text HelpBtnName;
	public Button CloseBtn;
	
	Object mCellPrefab;
	ScrollOptimizer1 mScrollOptimizer;
	/// <summary>
	/// Cleared and refilled in place rather than replaced, so the scroll callbacks always see the
	/// current ids.
	/// </summary>
	List<int> mSecretTicketCardTemplateIdList = new List<int>();
	
	/// <summary>
	/// The null check covers frames before OnStart has created the optimizer.
	/// </summary>
	void Update()
	{
		if (mScrollOptimizer != null)
		{
			mScrollOptimizer.Update();
		}
	}
	
	protected override void OnPreStart()
	{
		PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);
		NoSecretTicketText.text = DbcManager.GetUIText(UIText.text_no_secret_ticket);
		HelpBtnName.text = DbcManager.GetUIText(UIText.btn_secret_ticket_instruction);
		NoSecretTicketText.gameObject.SetActive(false);
	}
	
	protected override void OnStart()
	{
		RegisterProtocolEvent<pb.user.S_SECRET_TICKET_UPDATE>(pb.OPCODE.USER_S_SECRET_TICKET_UPDATE, OnSecretTicketUpdate);
		RegisterProtocolEvent<pb.user.S_USE_SECRET_TICKET>(pb.OPCODE.USER_S_USE_SECRET_TICKET, OnUserSecretTicket);
		
		HelpBtn.onClick.AddListener(OnHelpClick);
		CloseBtn.onClick.AddListener(OnCloseClick);
		
		BuildSecretTicketCardTemplateIdList();
		mCellPrefab = ResourceManager.Load("Prefab/City/Dungeon", "SecretTicketCell");
		mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
		// One cell for each card template that has an entry in the ticket-count map.
		mScrollOptimizer.SetMaxCell(mSecretTicketCardTemplateIdList.Count);
		mScrollOptimizer.start = true;
	}
	
	/// <summary>
	/// Resizes before UpdateCell so the refresh uses the new count; the index guards in the cell
	/// callbacks still skip any position past the end.
	/// </summary>
	void OnSecretTicketUpdate(pb.user.S_SECRET_TICKET_UPDATE msg)
	{
		BuildSecretTicketCardTemplateIdList();
		mScrollOptimizer.SetMaxCell(mSecretTicketCardTemplateIdList.Count);
		mScrollOptimizer.UpdateCell();
	}
	
	/// <summary>
	/// Only shows an alert; the list and counts change only through OnSecretTicketUpdate.
	/// </summary>
	void OnUserSecretTicket(pb.user.S_USE_SECRET_TICKET msg)
	{
		switch (msg.error_code)
		{
			case pb.user.S_USE_SECRET_TICKET.ERROR_CODE.OK:
				GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_open_secret_success));
				break;
			case pb.user.S_USE_SECRET_TICKET.ERROR_CODE.NO_TICKET:
				GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_secret_ticket_not_enough));
				break;
			default:
				GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_unknow_error));
				Debugger.LogError("秘密传送卷使用失败，错误码：" + msg.error_code);
				break;
		}
	}
	
	GameObject OnBuildCell(int index)
	{
		// Indexes past the list end get null, so no cell object is created for them.
		return index < mSecretTicketCardTemplateIdList.Count ? UnityEngine.Object.Instantiate(mCellPrefab) as GameObject : null;
	}
	
	void OnUpdateCell(int index, ScrollCell cell)
	{
		if (index < mSecretTicketCardTemplateIdList.Count)
		{
			SecretTicketCell secretTicketCell = cell as SecretTicketCell;
			secretTicketCell.Refresh(mSecretTicketCardTemplateIdList[index]);
		}
	}
	
	/// <summary>
	/// Every key of the ticket-count map is listed whatever its count. The keys are sorted
	/// ascending so the order is stable, because Dictionary enumeration order is not defined.
	/// Sorting is skipped for zero or one entry.
	/// </summary>
	void BuildSecretTicketCardTemplateIdList()
	{
		mSecretTicketCardTemplateIdList.Clear();
		foreach (KeyValuePair<int, int> pair in PlayerDataMgr.User.CardTemplateId2SecretTicketCount)
		{
			mSecretTicketCardTemplateIdList.Add(pair.Key);
		}
		
		if (mSecretTicketCardTemplateIdList.Count > 1)
		{
			mSecretTicketCardTemplateIdList.Sort();
		}
		
		// The empty-list text shows only when no ids were collected.
		NoSecretTicketText.gameObject.SetActive(0 == mSecretTicketCardTemplateIdList.Count);
	}
	
	void OnHelpClick()
	{
		GameUI.Open(PanelId.secret_ticket_help);
	}
	
	void OnCloseClick()
	{
		GameUI.Close(DbcPanel.id);
	}
}
