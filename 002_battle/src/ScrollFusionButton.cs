/*
 * Labels the button from the scroll fusion button id and opens the scroll fusion panel on click.
 */
using garravex;
using UnityEngine.Events;

public class ScrollFusionButton : MainButton
{
	protected override void OnStart()
	{
		MainBtn.onClick.AddListener(OnButtonClick);
	}

	protected override MainButtonId GetButtonId()
	{
		return MainButtonId.scroll_fusion;
	}

	private void OnButtonClick()
	{
		GameUI.Open(PanelId.scroll_fusion);
	}
}
