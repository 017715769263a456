/*
 * Shows the secret-ticket help as a scrolling list of bars, one per entry in
 * DbcManager.SecretTicketHelp. OnStart loads the bar prefab, creates a ScrollOptimizer2 over the
 * scroll content and sets its cell count to that table's size. Update advances it each frame. The
 * cell callbacks create and fill a SecretTicketHelpBar only for indexes inside the table.
 */
using UnityEngine;
using UnityEngine.UI;
using pb;
using garravex;

public class PanelSecretTicketHelp : PanelPopupLarge
{
	public Text PanelName;
	public ScrollRect HelpScroll;
	public Button CloseBtn;
	
	Object mCellPrefab;
	ScrollOptimizer2 mScrollOptimizer;
	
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
	}
	
	protected override void OnStart()
	{
		CloseBtn.onClick.AddListener(OnCloseClick);
		
		mCellPrefab = ResourceManager.Load("Prefab/City/Dungeon", "SecretTicketHelpBar");
		mScrollOptimizer = new ScrollOptimizer2(HelpScroll.content, OnBuildCell, OnUpdateCell, 1);
		mScrollOptimizer.maxCell = DbcManager.SecretTicketHelp.Count;
		mScrollOptimizer.start = true;
	}
	
	GameObject OnBuildCell(int index)
	{
		return index < DbcManager.SecretTicketHelp.Count ? UnityEngine.Object.Instantiate(mCellPrefab) as GameObject : null;
	}
	
	void OnUpdateCell(int index, ScrollCell cell)
	{
		if (index < DbcManager.SecretTicketHelp.Count)
		{
			SecretTicketHelpBar secretTicketHelpBar = cell as SecretTicketHelpBar;
			secretTicketHelpBar.Refresh(DbcManager.SecretTicketHelp[index]);
		}
	}
	
	void OnCloseClick()
	{
		GameUI.Close(DbcPanel.id);
	}
}
