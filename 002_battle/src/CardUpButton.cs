/// <summary>
/// Main-menu button registered as the card-up entry; clicking MainBtn opens the card-up panel
/// through GameUI.
/// </summary>
public class CardUpButton : MainButton
{
    protected override void OnStart()
    {
        MainBtn.onClick.AddListener(OnButtonClick);
    }

    protected override garravex.MainButtonId GetButtonId()
    {
        return garravex.MainButtonId.card_up;
    }

    private void OnButtonClick()
    {
        GameUI.Open(garravex.PanelId.card_up);
    }
}
