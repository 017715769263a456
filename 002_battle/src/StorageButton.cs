/*
 * Labels the button from the storage button id and opens the storage panel on click.
 */
using garravex;
using UnityEngine.Events;

public class StorageButton : MainButton
{
	protected override void OnStart()
	{
		MainBtn.onClick.AddListener(OnButtonClick);
	}

	protected override MainButtonId GetButtonId()
	{
		return MainButtonId.storage;
	}

	private void OnButtonClick()
	{
		GameUI.Open(PanelId.storage);
	}
}
