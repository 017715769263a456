/*
 * Labels the button from the light-dark gift button id and opens the light-dark gift panel on
 * click.
 */
using garravex;
using UnityEngine.Events;

public class LightDarkGiftButton : MainButton
{
	protected override void OnStart()
	{
		MainBtn.onClick.AddListener(OnButtonClick);
	}

	protected override MainButtonId GetButtonId()
	{
		return MainButtonId.light_dark_gift;
	}

	private void OnButtonClick()
	{
		GameUI.Open(PanelId.light_dark_gift);
	}
}
