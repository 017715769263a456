/*
 * Labels the button from the collection button id and opens the collection tile panel on click.
 */
using garravex;
using UnityEngine.Events;

public class CollectionButton : MainButton
{
	protected override void OnStart()
	{
		MainBtn.onClick.AddListener(OnButtonClick);
	}

	protected override MainButtonId GetButtonId()
	{
		return MainButtonId.collection;
	}

	private void OnButtonClick()
	{
		GameUI.Open(PanelId.collection_tile);
	}
}
