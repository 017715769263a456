/*
 * Drives the city's shop panel with taps against a server run in the same process, one test per
 * behaviour of the magic, glory, diamond and pay tabs. Each test checks the server-side player
 * record and the on-screen totals against values captured before the tap. OpenShop opens a tab,
 * Cell finds a list cell, and TapAndConfirm taps a button and then the OK of a named confirm
 * panel. EnterCityWith tops up the dev account before log-in. Because the player records are read
 * live from the server world, every "before" value has to be copied into a local before the
 * purchase.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The magic, glory, diamond and pay shops, from the city's shop button, against the
// stand-in server. A pay shop purchase stops at the game's own check that the device has a store (the Player is a
// desktop one), before the store stand-in.
[Collection("session")]
public class JobsShopTests
{
    /// <summary>
    /// xUnit builds a new instance for each Fact, so the world is reset before every test, and the
    /// shared "session" collection keeps these tests from running in parallel with the others that
    /// use the fixture.
    /// </summary>
    public JobsShopTests() { GameFixture.ResetWorld(); }

    /// <summary>A tap once the object has had its Start (new cells and panels wire their buttons there).</summary>
    static void Tap(GameObject target)
    {
        Host.Wait(0.2f);
        Host.Tap(target);
    }
    /// <summary>
    /// Same as the tap above, with the target looked up by its hierarchy path first.
    /// </summary>
    static void Tap(string path) { Tap(Host.Find(path)); }

    /// <summary>The shop from the city's button, on one of its tabs (0 magic, 1 glory, 2 diamond, 3 recharge).</summary>
    static void OpenShop(int tab)
    {
        Tap("ShopBtn/MainBtn");
        // The magic table is the one that shows on opening, so it is awaited even when another tab
        // is wanted.
        GameFixture.RunUntil(() => GameFixture.Active("TableShopMagic(Clone)") != null);
        if (tab == 0) return;
        // The tab toggles are children of m_TableToggleParent in tab order, and tapping a toggle's
        // unchecked button selects it.
        Tap(Host.Find("PanelShop(Clone)/m_TableToggleParent").transform.GetChild(tab).Find("m_UncheckBtn").gameObject);
        // Slot 0 stays empty because tab 0 returned above; for example, tab 2 waits for
        // "TableShopDiamond(Clone)".
        string table = new[] { "", "TableShopGlory(Clone)", "TableShopDiamond(Clone)", "TableShopPay(Clone)" }[tab];
        GameFixture.RunUntil(() => GameFixture.Active(table) != null);
    }

    /// <summary>The i-th cell of a shop tab's list (cells follow the table's rows).</summary>
    static Transform Cell(string name, int i) { return Host.Find(name + "#" + i).transform; }

    /// <summary>
    /// The wait stops the OK tap from going out before the confirm panel has been built. Both taps
    /// go through Tap, so each one also gets its short delay.
    /// </summary>
    static void TapAndConfirm(GameObject target, string confirmPanel)
    {
        Tap(target);
        GameFixture.RunUntil(() => GameFixture.Active(confirmPanel + "/OkBtn") != null);
        Tap(confirmPanel + "/OkBtn");
    }

    /// <summary>The dev account in the city with at least this much to spend (other tests spend it, or start the account over)
    /// and room in its card bag.</summary>
    static pb.login.S_INIT_DATA EnterCityWith(int gold, int diamond, int glory)
    {
        // Each amount is only raised, never lowered: gold of 3000 with 5000 asked becomes 5000,
        // while 8000 stays 8000.
        pb.login.S_INIT_DATA dev = GameFixture.PlayerData();
        dev.gold = System.Math.Max(dev.gold, gold);
        dev.diamond = System.Math.Max(dev.diamond, diamond);
        dev.glory = System.Math.Max(dev.glory, glory);
        // At least two free bag places, so a card bought in the shop is not refused for a full
        // bag.
        dev.bag_capacity = System.Math.Max(dev.bag_capacity, dev.card_in_bag.Count + 2);
        // The city is entered after the edits so that the log-in carries the raised values.
        GameFixture.EnterCity();
        // The server's own record is returned, so later reads of its fields see what the server
        // changed.
        return dev;
    }

    /// <summary>
    /// Picks the account's game connection rather than its chat one, so messages can be pushed to
    /// the client directly.
    /// </summary>
    static GameServer.Client GameClient(string account)
    {
        GameServer.Player p = GameFixture.Server.World.Accounts[account];
        return GameFixture.Server.Clients().Find(c => !c.IsChat && c.Player == p);
    }

    [Fact]
    public void MagicShopUnlocksRefreshesAndBuysACardARuneAndAScroll()
    {
        // Enough gold for an unlock and three purchases, and diamonds for the refreshes.
        pb.login.S_INIT_DATA dev = EnterCityWith(5000, 100, 0);
        GameServer.Player player = GameFixture.Server.World.Accounts["dev"];
        OpenShop(0);
        List<garravex.MagicShop> rows = DbcManager.MagicShop;
        // Cells are created one per table row, so the last row's cell appearing means the whole
        // list is built.
        GameFixture.RunUntil(() => GameFixture.Active("MagicShopCell(Clone)#" + (rows.Count - 1)) != null);
        // the time to the shop's next refresh counts down
        GameFixture.RunUntil(() => GameFixture.Text("TableShopMagic(Clone)/RefreshCountdownText") == string.Format(GameFixture.Ui(garravex.UIText.text_next_refresh_time),
            Utility.LongTimeFormat((int)(Data.PlayerDataMgr.User.MagicShopInfo.RefreshUtc - Data.PlayerDataMgr.GetUtcNow()))));

        // unlock the first locked slot (by gold)
        pb.shop.MagicShopSlot locked = player.MagicShop.FirstOrDefault(s => s.state == commdef.MAGIC_SHOP_STATE.LOCKED);
        // The unlock is tried only when a slot is locked and its row unlocks by gold; otherwise
        // the block is skipped.
        if (locked != null && rows.First(r => r.slot == locked.slot).unlock_cost_type == commdef.MAGIC_SHOP_UNLOCK_COST.BY_GOLD)
        {
            long gold = dev.gold;
            TapAndConfirm(Host.Find("UnlockBtn"), "PanelMagicShopUnlockConfirm(Clone)");
            // This waits for both the server state and the cell's buy button, so the assert below
            // reads a settled account.
            GameFixture.RunUntil(() => locked.state == commdef.MAGIC_SHOP_STATE.BUYABLE && Cell("MagicShopCell(Clone)", rows.FindIndex(r => r.slot == locked.slot)).Find("BuyBtn").gameObject.activeSelf);
            // For example, 5000 gold and an unlock_cost of 1200 leave 3800.
            Assert.Equal(gold - rows.First(r => r.slot == locked.slot).unlock_cost, dev.gold);
        }

        // refresh (for diamonds) until a card, a rune and a scroll are on sale
        commdef.MAGIC_SHOP_GOODS[] kinds = { commdef.MAGIC_SHOP_GOODS.MSG_CARD, commdef.MAGIC_SHOP_GOODS.MSG_RUNE, commdef.MAGIC_SHOP_GOODS.MSG_SCROLL };
        // At most five refreshes, stopping as soon as a card, a rune and a scroll are all buyable;
        // if none of the five gets there, the First call below throws.
        for (int i = 0; i < 5; i++)
        {
            long diamond = dev.diamond;
            int count = player.MagicShopRefreshCount;
            TapAndConfirm(Host.Find("RefreshBtn"), "PanelMagicShopRefreshConfirm(Clone)");
            // The diamond label uses the N0 format with group separators, so matching it against
            // the server value shows the UI has caught up.
            GameFixture.RunUntil(() => player.MagicShopRefreshCount == count + 1 && GameFixture.Text("PanelShop(Clone)/Diamond") == dev.diamond.ToString("N0"));
            // Each refresh costs the configured magic_shop_refresh_cost.
            Assert.Equal(diamond - DbcManager.GetConfig().magic_shop_refresh_cost, dev.diamond);
            if (kinds.All(k => player.MagicShop.Any(s => s.state == commdef.MAGIC_SHOP_STATE.BUYABLE && s.goods.type == k))) break;
        }

        // Kept index-aligned with kinds: card, rune, scroll.
        string[] buyPanels = { "PanelMagicShopBuyCard(Clone)", "PanelMagicShopBuyRune(Clone)", "PanelMagicShopBuyScroll(Clone)" };
        for (int k = 0; k < kinds.Length; k++)
        {
            pb.shop.MagicShopSlot slot = player.MagicShop.First(s => s.state == commdef.MAGIC_SHOP_STATE.BUYABLE && s.goods.type == kinds[k]);
            Transform cell = Cell("MagicShopCell(Clone)", rows.FindIndex(r => r.slot == slot.slot));
            // Waiting for the price on the cell makes sure the list has redrawn after the
            // refreshes before buying.
            GameFixture.RunUntil(() => cell.Find("CostContainer/Cost").GetComponent<UnityEngine.UI.Text>().text == slot.goods.price.ToString());
            long gold = dev.gold;
            int cards = dev.card_in_bag.Count, runes = dev.rune.Count;
            // The scroll count is the sum of number over the stacks of the goods' scroll type; it
            // is 0 when the slot carries no scroll.
            int scrolls = dev.scroll.Where(s => slot.goods.scroll != null && s.type == slot.goods.scroll.type).Sum(s => s.number);
            // The cell's button opens the kind's own panel, and that panel's BuyBtn then leads to
            // the shared confirm.
            Tap(cell.Find("BuyBtn").gameObject);
            GameFixture.RunUntil(() => GameFixture.Active(buyPanels[k] + "/BuyBtn") != null);
            TapAndConfirm(Host.Find(buyPanels[k] + "/BuyBtn"), "PanelMagicShopBuyConfirm(Clone)");
            GameFixture.Alert(GameFixture.Ui(garravex.UIText.alert_shop_buy_complete));

            Assert.Equal(gold - slot.goods.price, dev.gold);
            Assert.Equal(dev.gold.ToString("N0"), GameFixture.Text("PanelShop(Clone)/Gold"));
            // A bought slot stays in the list as SOLD_OUT.
            Assert.Equal(commdef.MAGIC_SHOP_STATE.SOLD_OUT, slot.state);
            GameFixture.RunUntil(() => cell.Find("SoldOutMark").gameObject.activeSelf);
            if (kinds[k] == commdef.MAGIC_SHOP_GOODS.MSG_CARD) Assert.Equal(cards + 1, dev.card_in_bag.Count);
            if (kinds[k] == commdef.MAGIC_SHOP_GOODS.MSG_RUNE) Assert.Equal(runes + 1, dev.rune.Count);
            // For example, 3 scrolls held plus goods of 2 gives 5.
            if (kinds[k] == commdef.MAGIC_SHOP_GOODS.MSG_SCROLL)
                Assert.Equal(scrolls + slot.goods.scroll.number, dev.scroll.Where(s => s.type == slot.goods.scroll.type).Sum(s => s.number));
        }
        // The shop has to be closed before the rune screens are opened from the city.
        Tap("PanelShop(Clone)/CloseBtn");

        // the rune bought sells from the rune bag for its price, its star's removal cost
        pb.common.Rune rune = dev.rune[^1];
        // A rune's price is taken from the remove_cost of its star's RuneUp row.
        Assert.Equal(DbcManager.GetRuneUp(rune.data.star).remove_cost, rune.price);
        long before = dev.gold;
        JobsRuneTests.OpenRuneTab(dev.main_card_id);
        JobsRuneTests.SelectBagRune(rune);
        Host.Tap("BagRuneDetail/SellBtn");
        // The confirm text shows the price through the popup_sell_with_gold format.
        GameFixture.RunUntil(() => GameFixture.Text("PanelSellRuneConfirm(Clone)/Content") == string.Format(GameFixture.Ui(garravex.UIText.popup_sell_with_gold), rune.price));
        Host.Tap("PanelSellRuneConfirm(Clone)/OkBtn");
        // This waits on the client's own gold, since the sale is answered through the server.
        GameFixture.RunUntil(() => Data.PlayerDataMgr.User.BaseAttr.Gold == before + rune.price);
        Assert.DoesNotContain(dev.rune, r => r.id == rune.id);
        JobsRuneTests.CloseCard();
        // The city gold label is read after the card screen has closed.
        Assert.Equal((before + rune.price).ToString("N0"), GameFixture.Text("CityUI/Container/Gold"));
    }

    [Fact]
    public void TooLittleGoldOrDiamondsForTheMagicShopLeadsToTheDiamondAndRechargeTabs()
    {
        // the rival account, made poor for this test: the game's own checks stop the unlock and the refresh
        pb.login.S_INIT_DATA rival = GameFixture.PlayerData("rival");
        // The real values are kept so the finally block puts them back even if an assert fails.
        int gold = rival.gold, diamond = rival.diamond;
        rival.gold = 10;
        rival.diamond = 0;
        try
        {
            // The city is entered after the edits so that the log-in carries 10 gold and 0
            // diamonds.
            GameFixture.EnterCity("rival", "rival");
            OpenShop(0);
            // This relies on the rival having a locked slot, whose UnlockBtn shows.
            GameFixture.RunUntil(() => GameFixture.Active("UnlockBtn") != null);

            TapAndConfirm(Host.Find("UnlockBtn"), "PanelMagicShopUnlockConfirm(Clone)");
            GameFixture.RunUntil(() => GameFixture.Text("PanelGoldDeficiency(Clone)/Content") == GameFixture.Ui(garravex.UIText.popup_gold_not_enough));
            Tap("PanelGoldDeficiency(Clone)/OkBtn");
            // The gold popup's OK switches the shop to the diamond tab in place of the magic one.
            GameFixture.RunUntil(() => GameFixture.Active("TableShopDiamond(Clone)") != null);
            Assert.Null(GameFixture.Active("TableShopMagic(Clone)"));

            // The magic tab is reselected through its toggle, index 0, as OpenShop does.
            Tap(Host.Find("PanelShop(Clone)/m_TableToggleParent").transform.GetChild(0).Find("m_UncheckBtn").gameObject);
            GameFixture.RunUntil(() => GameFixture.Active("TableShopMagic(Clone)") != null);
            TapAndConfirm(Host.Find("RefreshBtn"), "PanelMagicShopRefreshConfirm(Clone)");
            GameFixture.RunUntil(() => GameFixture.Text("PanelDiamondDeficiency(Clone)/Content") == GameFixture.Ui(garravex.UIText.popup_diamond_not_enough));
            Tap("PanelDiamondDeficiency(Clone)/OkBtn");
            // The diamond popup's OK leads to the recharge tab instead.
            GameFixture.RunUntil(() => GameFixture.Active("TableShopPay(Clone)") != null);

            // nothing was spent
            Assert.Equal(10, rival.gold);
            Assert.Equal(0, rival.diamond);
            Tap("PanelShop(Clone)/CloseBtn");
        }
        finally
        {
            // The saved amounts are restored on the shared record whatever the outcome.
            rival.gold = gold;
            rival.diamond = diamond;
        }
    }

    [Fact]
    public void GloryShopBuysAScrollAndTheDemonCardAndAGloryTech()
    {
        // Glory only, since every purchase here is paid in glory.
        pb.login.S_INIT_DATA dev = EnterCityWith(0, 0, 1000);
        OpenShop(1);
        List<garravex.GloryShop> shop = DbcManager.GloryShop;
        // The list holds the shop rows and then one cell per tech, so its last index is shop.Count
        // + GloryTech.Count − 1; for example, 6 rows and 3 techs give #8.
        GameFixture.RunUntil(() => GameFixture.Active("GloryShopCell(Clone)#" + (shop.Count + DbcManager.GloryTech.Count - 1)) != null);

        // a scroll, then the demon card: glory becomes the goods, the cell counts the purchase
        foreach (commdef.GLORY_SHOP_GOODS kind in new[] { commdef.GLORY_SHOP_GOODS.GSG_SCROLL, commdef.GLORY_SHOP_GOODS.GSG_CARD_DEMON })
        {
            // A goods cell's index equals its row's index in the shop table.
            int i = shop.FindIndex(r => r.goods_type == kind);
            garravex.GloryShop row = shop[i];
            pb.common.ShopSlotInfo limit = dev.glory_shop_info.Find(s => s.slot == row.slot);
            // A slot with no info entry yet counts as 0 purchases.
            int bought = limit == null ? 0 : limit.current_buy_times;
            long glory = dev.glory;
            int cards = dev.card_in_bag.Count;
            // The demon card uses the card panel and the scroll has its own.
            string panel = kind == commdef.GLORY_SHOP_GOODS.GSG_SCROLL ? "PanelGloryShopBuyScroll(Clone)" : "PanelGloryShopBuyCard(Clone)";
            Tap(Cell("GloryShopCell(Clone)", i).Find("NormalContainer/NormalCellBtn").gameObject);
            GameFixture.RunUntil(() => GameFixture.Active(panel + "/BuyBtn") != null);
            TapAndConfirm(Host.Find(panel + "/BuyBtn"), "PanelGloryShopBuyConfirm(Clone)");
            GameFixture.Alert(GameFixture.Ui(garravex.UIText.alert_shop_buy_complete));

            Assert.Equal(glory - row.price, dev.glory);
            // The glory label is plain ToString, not N0 like gold.
            Assert.Equal(dev.glory.ToString(), GameFixture.Text("PanelShop(Clone)/Glory"));
            Assert.Equal(bought + 1, dev.glory_shop_info.Find(s => s.slot == row.slot).current_buy_times);
            if (kind == commdef.GLORY_SHOP_GOODS.GSG_CARD_DEMON) Assert.Equal(cards + 1, dev.card_in_bag.Count);
            else Assert.Equal(string.Format("{0}/{1}", bought + 1, row.buy_limit_count), Cell("GloryShopCell(Clone)", i).Find("NormalContainer/BoughtTimes").GetComponent<UnityEngine.UI.Text>().text);
        }

        // a tech: its level goes up by one; the max energy tech's step shows in the city
        garravex.GloryTech tech = DbcManager.GloryTech[0];
        pb.common.TechInfo info = dev.tech_info.Find(t => t.tech_id == tech.id);
        int level = info == null ? 0 : info.level;
        // The param is the tech's total at a level, so the gain is the difference: max 100, level
        // 1 param 5, level 2 param 12 gives 100 + 12 − 5 = 107; at level 0 nothing is subtracted.
        int energy = dev.max_energy + DbcManager.GetGloryTechLevel(tech.id, level + 1).param - (level > 0 ? DbcManager.GetGloryTechLevel(tech.id, level).param : 0);
        // This checks the first tech is of the max energy type, which the energy expectation above
        // assumes.
        Assert.Equal(commdef.TECH_TYPE.TEC_MAX_ENERGY, DbcManager.GetGloryTechLevel(tech.id, level + 1).tech_type);
        long before = dev.glory;
        // The first tech's cell comes right after the goods rows.
        Transform techCell = Cell("GloryShopCell(Clone)", shop.Count);
        // its cell shows none of the goods' parts
        Assert.False(techCell.GetComponent<GloryShopCell>().BoughtTimes.gameObject.activeInHierarchy);
        Tap(techCell.Find("TechContainer/TechCellBtn").gameObject);
        GameFixture.RunUntil(() => GameFixture.Active("PanelGloryShopBuyTech(Clone)/BuyBtn") != null);
        TapAndConfirm(Host.Find("PanelGloryShopBuyTech(Clone)/BuyBtn"), "PanelGloryTechBuyConfirm(Clone)");
        GameFixture.Alert(GameFixture.Ui(garravex.UIText.alert_shop_buy_complete));
        Assert.Equal(level + 1, dev.tech_info.Find(t => t.tech_id == tech.id).level);
        Assert.Equal(before - DbcManager.GetGloryTechLevel(tech.id, level + 1).price, dev.glory);
        // The cell shows the new level as "Lv." followed by the number.
        Assert.Equal("Lv." + (level + 1), techCell.Find("TechContainer/CurrentLevel").GetComponent<UnityEngine.UI.Text>().text);
        Tap("PanelShop(Clone)/CloseBtn");
        Assert.Equal(energy, dev.max_energy);
        // The city shows the current energy over the new maximum once the shop is closed.
        GameFixture.RunUntil(() => GameFixture.Text("CityUI/Container/Energy") == dev.energy + "/" + energy);
    }

    [Fact]
    public void GloryShopWithoutGlorySaysSo()
    {
        // the rival has no glory: the confirm's own check answers, nothing is sent
        GameFixture.EnterCity("rival", "rival");
        pb.login.S_INIT_DATA rival = GameFixture.PlayerData("rival");
        // The test depends on the rival starting with no glory.
        Assert.Equal(0, rival.glory);
        OpenShop(1);
        // Cell 0 is expected to be a scroll, since the scroll panel is awaited next.
        GameFixture.RunUntil(() => GameFixture.Active("GloryShopCell(Clone)#0") != null);
        Tap(Cell("GloryShopCell(Clone)", 0).Find("NormalContainer/NormalCellBtn").gameObject);
        GameFixture.RunUntil(() => GameFixture.Active("PanelGloryShopBuyScroll(Clone)/BuyBtn") != null);
        TapAndConfirm(Host.Find("PanelGloryShopBuyScroll(Clone)/BuyBtn"), "PanelGloryShopBuyConfirm(Clone)");
        GameFixture.Alert(GameFixture.Ui(garravex.UIText.alert_glory_not_enough));
        // No slot records any purchase, so no buy request took effect.
        Assert.DoesNotContain(rival.glory_shop_info, s => s.current_buy_times > 0);
        Tap("PanelShop(Clone)/CloseBtn");
    }

    [Fact]
    public void DiamondShopBuysAGoldPackDoubleExpAndAPackage()
    {
        // Diamonds only, since all three purchases here are paid in diamonds.
        pb.login.S_INIT_DATA dev = EnterCityWith(0, 500, 0);
        OpenShop(2);
        List<garravex.DiamondShop> rows = DbcManager.DiamondShop;
        GameFixture.RunUntil(() => GameFixture.Active("DiamondShopCell(Clone)#" + (rows.Count - 1)) != null);

        // a gold pack: diamonds become gold
        int i = rows.FindIndex(r => r.goods_type == commdef.DIAMOND_SHOP_GOODS.DSG_MISC && DbcManager.GetMiscItem(r.misc_item_id).type == commdef.MISC_ITEM_TYPE.MSI_GOLD_PACK);
        garravex.MiscItem pack = DbcManager.GetMiscItem(rows[i].misc_item_id);
        long gold = dev.gold, diamond = dev.diamond;
        TapAndConfirm(Cell("DiamondShopCell(Clone)", i).Find("CellBtn").gameObject, "PanelDiamondShopBuyConfirm(Clone)");
        GameFixture.Alert(GameFixture.Ui(garravex.UIText.alert_shop_buy_complete));
        Assert.Equal(diamond - rows[i].price, dev.diamond);
        // The gold gained is the pack's base plus its addition, for example 1000 + 200.
        Assert.Equal(gold + pack.base_gold + pack.addition_gold, dev.gold);
        Assert.Equal(dev.gold.ToString("N0"), GameFixture.Text("PanelShop(Clone)/Gold"));

        // double exp: its own panel, then the double exp time runs
        i = rows.FindIndex(r => r.goods_type == commdef.DIAMOND_SHOP_GOODS.DSG_MISC && DbcManager.GetMiscItem(r.misc_item_id).type == commdef.MISC_ITEM_TYPE.MSI_DOUBLE_EXP);
        diamond = dev.diamond;
        Tap(Cell("DiamondShopCell(Clone)", i).Find("CellBtn").gameObject);
        GameFixture.RunUntil(() => GameFixture.Active("PanelDiamondShopBuyDoubleExp(Clone)/BuyBtn") != null);
        TapAndConfirm(Host.Find("PanelDiamondShopBuyDoubleExp(Clone)/BuyBtn"), "PanelDiamondShopBuyConfirm(Clone)");
        GameFixture.Alert(GameFixture.Ui(garravex.UIText.alert_shop_buy_complete));
        Assert.Equal(diamond - rows[i].price, dev.diamond);
        // A bought double exp runs until a time after the server's present clock.
        Assert.True(dev.double_exp.expired_utc > GameServer.World.UtcNow());

        // a gift package: its own panel, then its goods
        i = rows.FindIndex(r => r.goods_type == commdef.DIAMOND_SHOP_GOODS.DSG_GIFT);
        diamond = dev.diamond;
        Tap(Cell("DiamondShopCell(Clone)", i).Find("CellBtn").gameObject);
        GameFixture.RunUntil(() => GameFixture.Active("PanelDiamondShopBuyPackage(Clone)/BuyBtn") != null);
        TapAndConfirm(Host.Find("PanelDiamondShopBuyPackage(Clone)/BuyBtn"), "PanelDiamondShopBuyConfirm(Clone)");
        GameFixture.Alert(GameFixture.Ui(garravex.UIText.alert_shop_buy_complete));
        // Only a drop in diamonds is checked here, not a particular price.
        Assert.True(dev.diamond < diamond);
        Assert.Equal(dev.diamond.ToString("N0"), GameFixture.Text("PanelShop(Clone)/Diamond"));
        Tap("PanelShop(Clone)/CloseBtn");

        // while the double exp runs, a won battle's card exp is doubled: 50 a win, doubled by the seed's double exp
        // activity and again by the item, for the formation's one card
        int exp = dev.card_in_bag.Sum(c => c.exp);
        GameFixture.OpenFromMap("TowerCheck", "StageNormalOpenedBtn");
        Host.Tap("StageNormalOpenedBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelFormationTower(Clone)/BattleBtn") != null);
        // Lets the formation panel finish its frames before the auto battle starts.
        GameFixture.Frames();
        // The battle counts as over once the end panel's gold reward text is filled.
        GameFixture.AutoBattle("PanelFormationTower(Clone)", () => !string.IsNullOrEmpty(GameFixture.Text("PanelBattleEnd(Clone)/Container/BattleReward/GoldReward")));
        Assert.Equal(200, Data.BattleDataMgr.Settlement.LootExp);
        // The sum over the whole bag rises by 200 because only the formation's one card gains exp.
        Assert.Equal(exp + 200, dev.card_in_bag.Sum(c => c.exp));
    }

    [Fact]
    public void DiamondShopWontSellEnergyToAFullBar()
    {
        // a full energy bar
        pb.login.S_INIT_DATA dev = GameFixture.PlayerData();
        // Energy is raised to at least its maximum and never lowered.
        dev.energy = System.Math.Max(dev.energy, dev.max_energy);
        GameFixture.EnterCity();
        OpenShop(2);
        List<garravex.DiamondShop> rows = DbcManager.DiamondShop;
        int i = rows.FindIndex(r => r.goods_type == commdef.DIAMOND_SHOP_GOODS.DSG_MISC && DbcManager.GetMiscItem(r.misc_item_id).type == commdef.MISC_ITEM_TYPE.MSI_MAX_ENERGY);
        // Only the energy item's cell is awaited, since nothing else is bought.
        GameFixture.RunUntil(() => GameFixture.Active("DiamondShopCell(Clone)#" + i) != null);
        long diamond = dev.diamond;
        TapAndConfirm(Cell("DiamondShopCell(Clone)", i).Find("CellBtn").gameObject, "PanelDiamondShopBuyConfirm(Clone)");
        GameFixture.Alert(GameFixture.Ui(garravex.UIText.alert_energy_sufficient_cannot_buy));
        // The refused purchase leaves the diamonds unchanged.
        Assert.Equal(diamond, dev.diamond);
        Tap("PanelShop(Clone)/CloseBtn");
    }

    [Fact]
    public void PayShopPurchaseStopsAtTheGamesStoreCheckAndPushedGoodsShow()
    {
        GameFixture.EnterCity();
        pb.login.S_INIT_DATA dev = GameFixture.PlayerData();
        OpenShop(3);
        List<garravex.PayShop> rows = DbcManager.PayShop;
        // Waits until the last row's cell shows, so the whole pay list is built.
        GameFixture.RunUntil(() => GameFixture.Active("PayShopCell(Clone)#" + (rows.Count - 1)) != null);

        // a diamond pack: the game's confirm, then UnityPay, which sells only on Apple and Google Play devices
        // (the Player is a desktop one), so the store is never asked; no diamonds come
        string answer = "当前平台不支持IAP。";
        long diamond = dev.diamond;
        // Cell 0 is taken to be a diamond pack.
        TapAndConfirm(Cell("PayShopCell(Clone)", 0).Find("CellBtn").gameObject, "PanelIAPConfirm(Clone)");
        GameFixture.Alert(answer);
        Assert.Equal(diamond, dev.diamond);

        // the month card opens its own panel first; the same answer
        int m = rows.FindIndex(r => r.buy_limit_type == commdef.BUY_LIMIT_TYPE.BLT_MONTH_CARD);
        Tap(Cell("PayShopCell(Clone)", m).Find("CellBtn").gameObject);
        GameFixture.RunUntil(() => GameFixture.Active("PanelPayShopBuyMonthCard(Clone)/BuyBtn") != null);
        TapAndConfirm(Host.Find("PanelPayShopBuyMonthCard(Clone)/BuyBtn"), "PanelIAPConfirm(Clone)");
        GameFixture.Alert(answer);

        // the server pushes the month card as bought, and a pay activity the table does not hold
        GameServer.Client client = GameClient("dev");
        pb.shop.S_PAY_SHOP_UPDATE shop = new pb.shop.S_PAY_SHOP_UPDATE();
        // Buys equal to buy_limit_count mark the month card as used up, with its refresh 86400
        // seconds, one day, later.
        shop.pay_shop_info.Add(new pb.common.ShopSlotInfo { slot = rows[m].slot, current_buy_times = rows[m].buy_limit_count, refresh_utc = GameServer.World.UtcNow() + 86400 });
        client.Send(pb.OPCODE.SHOP_S_PAY_SHOP_UPDATE, shop);
        // The pushed info alone makes the cell lock and show its bought text.
        GameFixture.RunUntil(() => Cell("PayShopCell(Clone)", m).Find("LockedMask").gameObject.activeSelf);
        Assert.True(Cell("PayShopCell(Clone)", m).Find("BoughtTextBox").gameObject.activeSelf);
        Tap("PanelShop(Clone)/CloseBtn");

        pb.activity.S_PAY_ACTIVITY_UPDATE pay = new pb.activity.S_PAY_ACTIVITY_UPDATE();
        // The id 99 is one that the pay_activity table does not hold.
        pay.data.Add(new pb.activity.PayActivityInfo { id = 99, open_utc = GameServer.World.UtcNow(), end_utc = GameServer.World.UtcNow() + 86400 });
        client.Send(pb.OPCODE.ACTIVITY_S_PAY_ACTIVITY_UPDATE, pay);
        // The client keeps pay activities by id.
        GameFixture.RunUntil(() => Data.PlayerDataMgr.User.PayActivityId2Info.ContainsKey(99));
        // no pay_activity row names it, so no gift button shows
        Assert.Null(GameFixture.Active("CityUI/Container/NewbieGiftBtn"));
        Assert.Null(GameFixture.Active("CityUI/Container/LimitedGiftBtn"));
        // An empty update empties the client's map again, which the wait below checks.
        client.Send(pb.OPCODE.ACTIVITY_S_PAY_ACTIVITY_UPDATE, new pb.activity.S_PAY_ACTIVITY_UPDATE());
        GameFixture.RunUntil(() => Data.PlayerDataMgr.User.PayActivityId2Info.Count == 0);
    }
}
