using UnityEngine;
using Xunit;

// Issues 13 and 19: a won dungeon floor's chest holds a secret ticket, and the chat shows its gain line,
// against the stand-in server.
[Collection("session")]
public class JobsLootTests
{
    public JobsLootTests() { GameFixture.ResetWorld(); }

    /// <summary>Runs until the path shows, then a few frames, so that a panel just made has started.</summary>
    static void Shows(string path)
    {
        GameFixture.RunUntil(() => GameFixture.Active(path) != null, 30f);
        int frames = 0;
        GameFixture.RunUntil(() => ++frames > 5);
    }

    [Fact]
    public void DungeonFloorChestHoldsASecretTicketShownInTheChat()
    {
        GameFixture.EnterCity();
        // the ticket is of the floor's first monster card
        int template = 2001;
        pb.common.SecretTicket had = GameFixture.PlayerData().secret_ticket.Find(t => t.card_template == template);
        int count = had == null ? 0 : had.count;
        Host.Tap("MapBtn/AnimBtn");
        Shows("DungeonCheck/m_CheckBtn");
        Host.Tap("DungeonCheck/m_CheckBtn");
        Shows("DungeonGiantBar(Clone)/BattleBtn#1");
        Host.Tap("DungeonGiantBar(Clone)/BattleBtn#1");
        Shows("PanelFormationDungeon(Clone)/BattleBtn");
        Host.Tap("FormationWaitCardSlot(Clone)/SlotToggle/m_UncheckBtn#0");
        Host.Tap("PanelFormationDungeon(Clone)/BattleBtn");
        // auto play wins it; the end panel's taps open the chest
        GameFixture.RunUntil(() =>
        {
            if (GameFixture.Active("PanelBattleLootOther(Clone)/OkBtn") != null) return true;
            GameObject dragger = GameFixture.Active("BattleUI/GemDragger");
            if (dragger != null && dragger.GetComponent<GemDragger>().enabled && GameFixture.Active("AutoToggle/m_UncheckBtn") != null) Host.Tap("AutoToggle/m_UncheckBtn");
            if (GameFixture.Active("PanelBattleEnd(Clone)/PanelBtn") != null) Host.Tap("PanelBattleEnd(Clone)/PanelBtn");
            return false;
        }, 150f);
        GamePrefs.SaveBattleAutoFight(false);
        Shows("PanelBattleLootOther(Clone)/OkBtn");
        string card = DbcManager.GetGlobalText(DbcManager.GetCard(template).name_lang_id);
        Assert.Equal(DbcManager.GetUIText(garravex.UIText.text_secret_ticket) + card, GameFixture.Text("PanelBattleLootOther(Clone)/LootName"));
        Assert.Equal((count + 1).ToString(), GameFixture.Text("PanelBattleLootOther(Clone)/OwnCount"));
        Assert.Equal(count + 1, GameFixture.PlayerData().secret_ticket.Find(t => t.card_template == template).count);
        Host.Tap("PanelBattleLootOther(Clone)/OkBtn");
        Shows("BattleAgainDungeon/StopBtn");
        Host.Tap("BattleAgainDungeon/StopBtn");

        // back on the map (the dungeon panel over it) the chat shows the player's ticket gain line
        Shows("PanelDungeon(Clone)/CloseBtn");
        Host.Tap("PanelDungeon(Clone)/CloseBtn");
        Shows("PanelMap(Clone)/MiniChat/ChatBtn");
        Host.Tap("PanelMap(Clone)/MiniChat/ChatBtn");
        Shows("CellSecretGain/PlayerName");
        Assert.Equal(GameFixture.PlayerData().name, GameFixture.Text("CellSecretGain/PlayerName"));
        Assert.Equal(DbcManager.GetUIText(garravex.UIText.chat_notice_secret_ticket_gain).Split("{0}")[0], GameFixture.Text("CellSecretGain/Desc1"));
        Assert.Contains(Data.PlayerDataMgr.Chat.GeneralMessageList, m => m.Type == ChatMessageType.gain_secret_ticket && m.Card.TemplateId == template);
        Host.Tap("PanelChat(Clone)/CloseBtn");
    }
}
