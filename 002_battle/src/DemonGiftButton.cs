/*
 * Labels the button from the demon gift button id and opens the demon gift panel on click.
 */
using garravex;
using UnityEngine.Events;

public class DemonGiftButton : MainButton
{
	protected override void OnStart()
	{
		MainBtn.onClick.AddListener(OnButtonClick);
	}

	protected override MainButtonId GetButtonId()
	{
		return MainButtonId.demon_gift;
	}

	private void OnButtonClick()
	{
		GameUI.Open(PanelId.demon_gift);
	}
}
