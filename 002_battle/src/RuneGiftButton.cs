/*
 * Labels the button from the rune gift button id and opens the rune gift panel on click.
 */
using garravex;
using UnityEngine.Events;

public class RuneGiftButton : MainButton
{
	protected override void OnStart()
	{
		MainBtn.onClick.AddListener(OnButtonClick);
	}

	protected override MainButtonId GetButtonId()
	{
		return MainButtonId.rune_gift;
	}

	private void OnButtonClick()
	{
		GameUI.Open(PanelId.rune_gift);
	}
}
