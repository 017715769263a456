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

        Host.Type("AccountInput", "dev");
        Host.Type("PasswordInput", "dev");
        Host.Tap("LoginBtn");
        GameFixture.RunUntil(() => GameFixture.Active("TouchToStartBtn") != null);
        Host.Tap("TouchToStartBtn");
        GameFixture.RunUntil(() => !string.IsNullOrEmpty(GameFixture.Text("CityUI/PlayerName")));

        Assert.StartsWith("Dev", GameFixture.Text("CityUI/PlayerName"));
        Assert.Equal("10", GameFixture.Text("CityUI/PlayerLevel"));
        Assert.Equal("500,000", GameFixture.Text("CityUI/Gold"));
        Assert.Equal("5,000", GameFixture.Text("CityUI/Diamond"));
    }
}
