/*
 * Labels the button from the essence button id and opens the essence panel on click.
 */
using garravex;
using UnityEngine.Events;

public class EssenceButton : MainButton
{
	protected override void OnStart()
	{
		MainBtn.onClick.AddListener(OnButtonClick);
	}

	protected override MainButtonId GetButtonId()
	{
		return MainButtonId.essence;
	}

	private void OnButtonClick()
	{
		GameUI.Open(PanelId.essence);
	}
}
