/*
 * Opens the shop panel on click. Every frame, it shows the red point while the magic shop refresh
 * flag is set.
 */
using garravex;
using UnityEngine.Events;
using UnityEngine.UI;

public class ShopButton : MainButton
{
	public Image RedPoint;

	#region MonoBehavior functions

	private void Update()
	{
		RedPoint.gameObject.SetActive(Data.PlayerDataMgr.User.MagicShopRefresh);
	}
	
	protected override void OnStart()
	{
		MainBtn.onClick.AddListener(OnButtonClick);
	}

	protected override MainButtonId GetButtonId()
	{
		return MainButtonId.shop;
	}

	#endregion

	#region private functions

	private void OnButtonClick()
	{
		GameUI.Open(PanelId.shop);
	}

	#endregion
}
