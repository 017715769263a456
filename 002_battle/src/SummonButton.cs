/*
 * Labels the button from the summon button id and opens the summon panel on click.
 */
using garravex;
using UnityEngine.Events;

public class SummonButton : MainButton
{
	protected override void OnStart()
	{
		MainBtn.onClick.AddListener(OnButtonClick);
	}

	protected override MainButtonId GetButtonId()
	{
		return MainButtonId.summon;
	}

	private void OnButtonClick()
	{
		GameUI.Open(PanelId.summon);
	}
}
