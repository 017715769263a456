/*
 * Opens the inbox on click. Every frame, it shows the red point while there is a new mail gift or
 * a new mail notice.
 */
using garravex;
using UnityEngine.Events;
using UnityEngine.UI;

public class MailButton : MainButton
{
	public Image RedPoint;

	#region MonoBehavior functions

	private void Update()
	{
		RedPoint.gameObject.SetActive(Data.PlayerDataMgr.User.NewMailGift || Data.PlayerDataMgr.User.NewMailNotice);
	}
	
	protected override void OnStart()
	{
		MainBtn.onClick.AddListener(OnButtonClick);
	}

	protected override MainButtonId GetButtonId()
	{
		return MainButtonId.mail;
	}

	#endregion

	#region private functions

	private void OnButtonClick()
	{
		GameUI.Open(PanelId.inbox);
	}

	#endregion
}
