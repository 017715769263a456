/*
 * Labels the button from the newbie gift button id and opens the newbie gift panel on click.
 */
using garravex;
using UnityEngine.Events;

public class NewbieGiftButton : MainButton
{
	protected override void OnStart()
	{
		MainBtn.onClick.AddListener(OnButtonClick);
	}

	protected override MainButtonId GetButtonId()
	{
		return MainButtonId.newbie_gift;
	}

	private void OnButtonClick()
	{
		GameUI.Open(PanelId.newbie_gift);
	}
}
