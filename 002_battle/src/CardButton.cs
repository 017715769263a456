/*
 * Main-menu button that opens the card panel and, every frame, shows its NewMark while the player
 * has any new card or new rune flagged.
 */
using UnityEngine;

public class CardButton : MainButton
{
    public GameObject NewMark;

    private void Update()
    {
        NewMark.SetActive(Data.PlayerDataMgr.User.CardId2New.Count > 0 || Data.PlayerDataMgr.User.RuneId2New.Count > 0);
    }

    protected override void OnStart()
    {
        MainBtn.onClick.AddListener(OnButtonClick);
    }

    protected override garravex.MainButtonId GetButtonId()
    {
        return garravex.MainButtonId.card;
    }

    private void OnButtonClick()
    {
        GameUI.Open(garravex.PanelId.card);
    }
}
