/// <summary>
/// Main-menu button registered with MainButton as the card fusion entry; a click on MainBtn opens
/// the card fusion panel.
/// </summary>
public class CardFusionButton : MainButton
{
    protected override void OnStart()
    {
        MainBtn.onClick.AddListener(OnButtonClick);
    }

    protected override garravex.MainButtonId GetButtonId()
    {
        return garravex.MainButtonId.card_fusion;
    }

    private void OnButtonClick()
    {
        GameUI.Open(garravex.PanelId.card_fusion);
    }
}
