using System;
using UnityEngine;
using Xunit;

// The pay shop and the gift panels. The game sells through the store only on a mac player here
// (UNITY_PLATFORM=OSXPlayer), whose store stand-in declines every payment; pay shop and pay activity state is what
// the server pushes.
[Collection("session")]
public class JobsPayTests
{
    public JobsPayTests() { GameFixture.ResetWorld(); }

    /// <summary>The game's IAPManager starts the store at the first log-in of a run; dropping it makes the next
    /// log-in start it again, as a fresh start of the player would.</summary>
    static void RestartStore()
    {
        GameObject iap = GameObject.Find("IAPManager");
        if (iap != null) UnityEngine.Object.DestroyImmediate(iap);
    }

    /// <summary>Runs a job on a mac player, then back to this host's player.</summary>
    static void OnAMac(Action job)
    {
        Environment.SetEnvironmentVariable("UNITY_PLATFORM", "OSXPlayer");
        try
        {
            RestartStore();
            GameFixture.EnterCity();
            job();
        }
        finally
        {
            Environment.SetEnvironmentVariable("UNITY_PLATFORM", null);
            RestartStore();
        }
    }

    static GameServer.Client GameClient()
    {
        GameServer.Player p = GameFixture.Server.World.Accounts["dev"];
        return GameFixture.Server.Clients().Find(c => !c.IsChat && c.Player == p);
    }

    [Fact]
    public void DiamondShortageLeadsToThePayShopWhosePackageTheStoreDeclinesAndAPushedSaleLocksIt()
    {
        pb.login.S_INIT_DATA dev = GameFixture.PlayerData();
        dev.diamond = 0;
        OnAMac(() =>
        {
            GameFixture.TapWhen("StorageBtn/MainBtn");
            GameFixture.TapWhen("PanelStorage(Clone)/StorageExpandBtn");
            GameFixture.TapWhen("PanelStorageExpand(Clone)/DiamondExpandBtn");
            GameFixture.TapWhen("PanelDiamondDeficiency(Clone)/OkBtn");
            GameFixture.TapWhen("PayShopCell(Clone)/CellBtn#2");
            GameFixture.TapWhen("PanelPayShopBuyPackage(Clone)/BuyBtn");
            GameFixture.TapWhen("PanelIAPConfirm(Clone)/OkBtn");
            GameFixture.Alert(GameFixture.Ui(garravex.UIText.alert_buy_failed_payment_declined));
            Assert.Equal(0, dev.diamond);

            // the server pushes the package as sold: its cell locks, and its panel offers no Buy
            pb.shop.S_PAY_SHOP_UPDATE shop = new pb.shop.S_PAY_SHOP_UPDATE();
            shop.pay_shop_info.Add(new pb.common.ShopSlotInfo { slot = 2, current_buy_times = 1, refresh_utc = GameServer.World.NextDayUtc() });
            GameClient().Send(pb.OPCODE.SHOP_S_PAY_SHOP_UPDATE, shop);
            GameFixture.RunUntil(() => GameFixture.Active("PayShopCell(Clone)/LockedMask") != null);
            GameFixture.TapWhen("PayShopCell(Clone)/CellBtn#2");
            GameFixture.TapWhen("PanelPayShopBuyPackage(Clone)/OkBtn");
            Assert.Null(GameFixture.Active("PanelPayShopBuyPackage(Clone)/BuyBtn"));
            GameFixture.TapWhen("PanelPayShop(Clone)/CloseBtn");
            GameFixture.TapWhen("PanelStorage(Clone)/CloseBtn");
        });
    }

    [Fact]
    public void LimitedGiftPurchaseReachesTheStoreWhichDeclines()
    {
        OnAMac(() =>
        {
            GameFixture.TapWhen("CityUI/Container/LimitedGiftBtn/MainBtn");
            GameFixture.TapWhen("MonthlyLimitGiftCell(Clone)/BuyBtn");
            GameFixture.TapWhen("PanelIAPConfirm(Clone)/OkBtn");
            GameFixture.Alert(GameFixture.Ui(garravex.UIText.alert_buy_failed_payment_declined));
            GameFixture.TapWhen("PanelGiftMonthlyLimit(Clone)/CloseBtn");
        });
    }

    [Fact]
    public void EachGiftButtonOpensItsGiftsPanel()
    {
        GameFixture.EnterCity();
        string[][] gifts =
        {
            new[] { "NewbieGiftBtn", "PanelGiftNewbie(Clone)", "newbie" },
            new[] { "RuneGiftBtn", "PanelGiftRune(Clone)", "rune" },
            new[] { "DemonGiftBtn", "PanelGiftDemon(Clone)", "demon" },
            new[] { "LightDarkGiftBtn", "PanelGiftLightDark(Clone)", "light_dark" },
        };
        foreach (string[] gift in gifts)
        {
            garravex.PayActivity row = DbcManager.GetPayActivity((garravex.PayActivityType)Enum.Parse(typeof(garravex.PayActivityType), gift[2]));
            GameFixture.TapWhen("CityUI/Container/" + gift[0] + "/MainBtn");
            GameFixture.RunUntil(() => GameFixture.Text(gift[1] + "/PanelName") == DbcManager.GetGlobalText(row.name_lang_id));
            Assert.Equal(common.Logic.GetIapPriceString(row.gift[0].product_id), GameFixture.Text("BuyBtnName"));
            GameFixture.TapWhen(gift[1] + "/CloseBtn");
            GameFixture.RunUntil(() => GameFixture.Active(gift[1]) == null);
        }
    }

    [Fact]
    public void PushedLimitedGiftSoldOutRefusesTheBuyAndItsEndClosesThePanel()
    {
        GameFixture.EnterCity();
        GameFixture.TapWhen("CityUI/Container/LimitedGiftBtn/MainBtn");
        GameFixture.RunUntil(() => GameFixture.Active("MonthlyLimitGiftCell(Clone)/BuyBtn") != null);

        // the server pushes the one purchase as made: none remain, and Buy stops before the store
        pb.activity.PayActivityInfo limited = GameFixture.Server.World.PayActivities[0];
        limited.gift_buy_count.Add(new pb.activity.PayActivityBuyInfo { gift_number = 1, buy_count = 1 });
        pb.activity.S_PAY_ACTIVITY_UPDATE pay = new pb.activity.S_PAY_ACTIVITY_UPDATE();
        pay.data.Add(limited);
        GameClient().Send(pb.OPCODE.ACTIVITY_S_PAY_ACTIVITY_UPDATE, pay);
        string none = string.Format(DbcManager.GetUIText(garravex.UIText.text_xxx_buy_times_remaining), 0);
        GameFixture.RunUntil(() => GameFixture.Text("PanelGiftMonthlyLimit(Clone)/RemainBuyTimes") == none);
        GameFixture.TapWhen("MonthlyLimitGiftCell(Clone)/BuyBtn");
        GameFixture.Alert(GameFixture.Ui(garravex.UIText.alert_shop_no_buy_times));
        Assert.Null(GameFixture.Active("PanelIAPConfirm(Clone)"));

        // then the activity ends: the panel closes itself and the city's button goes
        GameClient().Send(pb.OPCODE.ACTIVITY_S_PAY_ACTIVITY_UPDATE, new pb.activity.S_PAY_ACTIVITY_UPDATE());
        GameFixture.RunUntil(() => GameFixture.Active("PanelGiftMonthlyLimit(Clone)") == null);
        Assert.Null(GameFixture.Active("CityUI/Container/LimitedGiftBtn"));
    }
}
