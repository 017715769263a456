/*
 * Labels the button from the limited gift button id and opens the limited gift panel on click.
 */
using garravex;
using UnityEngine.Events;

public class LimitedGiftButton : MainButton
{
	protected override void OnStart()
	{
		MainBtn.onClick.AddListener(OnButtonClick);
	}

	protected override MainButtonId GetButtonId()
	{
		return MainButtonId.limited_gift;
	}

	private void OnButtonClick()
	{
		GameUI.Open(PanelId.limited_gift);
	}
}
