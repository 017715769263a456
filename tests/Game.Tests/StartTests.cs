using UnityEngine;
using Xunit;

// The start (issue 9): from the title through the develop log-in to the city, against the stand-in server.
[Collection("session")]
public class StartTests
{
    [Fact]
    public void DevelopLogInReachesTheCityWithThePlayersData()
    {
        if (GameFixture.Active("TitleUI") == null) SceneLoader.Load(SceneType.title);
        GameFixture.RunUntil(() => !string.IsNullOrEmpty(GameFixture.Text("LoginBtnName")));

        // an empty account: the title's own check answers with the input's placeholder text
        Host.Type("AccountInput", "");
        Host.Tap("LoginBtn");
        string expected = DbcManager.GetUIText(garravex.UIText.text_account_input_placeholder);
        GameFixture.RunUntil(() => GameFixture.Text("PanelAlert(Clone)/Content") == expected);
        Host.Tap("PanelAlert(Clone)/OkBtn");

        GameFixture.EnterCity();
        pb.login.S_INIT_DATA dev = GameFixture.PlayerData();
        Assert.StartsWith(dev.name, GameFixture.Text("CityUI/PlayerName"));
        Assert.Equal(dev.level.ToString(), GameFixture.Text("CityUI/PlayerLevel"));
        Assert.Equal(dev.gold.ToString("N0"), GameFixture.Text("CityUI/Gold"));
        Assert.Equal(dev.diamond.ToString("N0"), GameFixture.Text("CityUI/Diamond"));
    }
}
