/*
 * Tests of the rune features drive the game's card sheet through its UI while reading and changing
 * the dev player's data on the fixture's server. Each test seeds that data inside lock (World),
 * logs in with EnterCity, opens the rune tab with OpenRuneTab, picks a rune with SelectBagRune or
 * SelectEngraved, taps buttons, and waits in RunUntil until both the server's data and the shown
 * text agree; CloseCard ends most tests. Runes the tests create are recorded in the static s_Made
 * set, which outlives each test instance, so Fresh can drop the leftovers at the start of the next
 * test. Tests that change gold, prefix stones or activities put the value back in a finally block
 * so later tests start from it.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Runes — engrave, replace, remove (gold, or free in the activity), sell (rune bag; battle loot in
// JobsDungeonTests); power up ×1 / ×10 of a bag, bag card and storage card rune; prefix transform. Each test gives the dev player, on the server,
// the runes it needs (blade runes, whose bag the rune tab lists), then logs in and drives the card sheet's rune tab.
[Collection("session")]
public class JobsRuneTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so ResetWorld runs before each one.
    /// </summary>
    public JobsRuneTests() { GameFixture.ResetWorld(); }

    /// <summary>
    /// Both properties look the value up again on each access; Dev is whatever PlayerData returns
    /// at that moment.
    /// </summary>
    static GameServer.World World { get { return GameFixture.Server.World; } }
    static pb.login.S_INIT_DATA Dev { get { return GameFixture.PlayerData(); } }

    /// <summary>The runes these tests made: a test first drops those left in the bag, so the blade bag stays short.</summary>
    static readonly System.Collections.Generic.HashSet<int> s_Made = new System.Collections.Generic.HashSet<int>();

    /// <summary>Drops from the bag the runes earlier tests made and left there.</summary>
    static void Fresh()
    {
        // Only ids recorded in s_Made are dropped, so runes the player had before these tests stay
        // in the bag; runes engraved on cards are handled by MainCard instead.
        lock (World) Dev.rune.RemoveAll(r => s_Made.Contains(r.id));
    }

    /// <summary>A blade rune of the server's making (not yet the player's).</summary>
    static pb.common.Rune NewRune(commdef.RUNE_SLOT slot, int star, int level)
    {
        lock (World)
        {
            // The id is recorded before the rune goes anywhere, so Fresh and MainCard recognise it
            // even if the test fails before using it.
            int id = World.NextId();
            s_Made.Add(id);
            // The sell test reads rune.price rather than a literal; star and level come from the
            // caller, and every made rune has the same single fixed-attack main attribute and no
            // extra attributes.
            return new pb.common.Rune
            {
                id = id,
                price = 150,
                data = new pb.common.RuneData
                {
                    type = commdef.RUNE_TYPE.BLADE,
                    position = slot,
                    star = star,
                    level = level,
                    main_attr = new pb.common.RuneAttrData { attr_type = commdef.ATTR_TYPE.ATTACK_FIXED, value = 10 },
                },
            };
        }
    }

    static pb.common.Rune BagRune(commdef.RUNE_SLOT slot, int star, int level)
    {
        // The rune is added to the bag on the server only, so a test must log in after this for
        // the client to list it.
        pb.common.Rune rune = NewRune(slot, star, level);
        lock (World) Dev.rune.Add(rune);
        return rune;
    }

    /// <summary>The dev player's main card (never a material), with the rune in the slot (or the slot emptied into the bag).</summary>
    static pb.common.Card MainCard(commdef.RUNE_SLOT slot, pb.common.Rune rune)
    {
        lock (World)
        {
            // Precondition: the main card is in card_in_bag; otherwise Find returns null and the
            // next line throws.
            pb.common.Card card = Dev.card_in_bag.Find(c => c.id == Dev.main_card_id);
            // ToList copies the matches first, because removing from card.rune while enumerating
            // the Where over it would throw.
            foreach (pb.common.Rune old in card.rune.Where(r => r.data.position == slot).ToList())
            {
                card.rune.Remove(old);
                // A rune the player owned is put back in the bag so it is not lost; a made rune is
                // simply dropped.
                if (!s_Made.Contains(old.id)) Dev.rune.Add(old);
            }
            // With null the slot stays empty, which the engrave test needs to get the plain
            // confirmation rather than the replace one.
            if (rune != null) card.rune.Add(rune);
            return card;
        }
    }

    static pb.common.Rune Engraved(pb.common.Card card, commdef.RUNE_SLOT slot)
    {
        // Returns null when the slot is empty, which the removal test asserts.
        lock (World) return card.rune.Find(r => r.data.position == slot);
    }

    /// <summary>The rune's name as the game writes it.</summary>
    internal static string Name(pb.common.Rune rune)
    {
        // A missing prefix is passed as RP_NONE. The quality comes from the extra attributes and
        // the level is part of the name, so after a power-up or a new extra attribute the expected
        // name changes too. That is why waits compare against this name.
        return common.Logic.GetRuneFullName(rune.data.type, ServerMessageHandler.BuildRuneQuality(rune.data.extra_attr), rune.data.position,
            rune.data.rune_prefix == null ? commdef.RUNE_PREFIX.RP_NONE : rune.data.rune_prefix.prefix, rune.data.level);
    }

    static bool InBag(pb.common.Rune rune)
    {
        // Compared by id, because the client and the server may hold different objects for one
        // rune.
        lock (World) return Dev.rune.Any(r => r.id == rune.id);
    }

    static int Gold()
    {
        lock (World) return Dev.gold;
    }

    /// <summary>The shown list cell (under the list's content) that holds what the test looks for, or null; once found,
    /// a few frames run so that the new cell has started (its buttons listen from Start).</summary>
    static T Cell<T>(string content, Func<T, bool> holds) where T : Component
    {
        // Only direct children of the content object are scanned, and inactive cells are skipped.
        Transform cells = Host.Find(content).transform;
        T cell = Enumerable.Range(0, cells.childCount).Select(i => cells.GetChild(i).GetComponent<T>())
            .FirstOrDefault(c => c.gameObject.activeInHierarchy && holds(c));
        // The wait runs only on a hit. A miss returns null at once so a RunUntil caller can try
        // again on a later frame.
        if (cell != null) Host.Wait(0.2f);
        return cell;
    }

    /// <summary>The card sheet on the card's rune tab.</summary>
    internal static void OpenRuneTab(int cardId)
    {
        Host.Tap("CardBtn/MainBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelCard(Clone)/m_TableParent") != null);
        CardBagSlot cell = null;
        // The cell is assigned inside the lambda so the found value survives the wait; the match
        // is on the toggle's CardInfo id, not on its position in the grid.
        GameFixture.RunUntil(() => (cell = Cell<CardBagSlot>("PanelCard(Clone)/TileBagGridLayout/m_Content", s => s.SlotToggle.data is CardInfo ci && ci.Id == cardId)) != null);
        // Tapping is skipped when the card is already selected, so the selection is never tapped
        // again.
        if (!cell.SlotToggle.isOn) Host.Tap(cell.SlotToggle.uncheckBtn.gameObject);
        Host.Tap("TableToggleCardRune(Clone)/m_UncheckBtn");
        // A non-empty set-effect text is taken as the sign that the rune tab has finished filling.
        GameFixture.RunUntil(() => !string.IsNullOrEmpty(GameFixture.Text("TableCardRune(Clone)/RuneSetEffectText")));
    }

    /// <summary>The bag of the rune's type, then the rune's cell in it: the bag rune's detail.</summary>
    internal static void SelectBagRune(pb.common.Rune rune)
    {
        CardRuneTypeSlot type = null;
        // Precondition: the rune is in the bag on the client, in the bag of its own type;
        // otherwise this wait never ends.
        GameFixture.RunUntil(() => (type = Cell<CardRuneTypeSlot>("RuneTypeSlotParent", s => s.RuneType == rune.data.type)) != null);
        Host.Tap(type.SlotBtn.gameObject);
        RuneBagSlot cell = null;
        GameFixture.RunUntil(() => (cell = Cell<RuneBagSlot>("RuneTypeBagGridLayout/m_Content", s => s.RuneId == rune.id)) != null);
        Host.Tap(cell.SlotToggle.uncheckBtn.gameObject);
        // Waits until the detail names this rune, not just until some detail shows.
        GameFixture.RunUntil(() => GameFixture.Text("BagRuneDetail/RuneName") == Name(rune));
    }

    /// <summary>The engraved slot's toggle (slots RS_1.. are the list's elements 0..): the engraved rune's detail.</summary>
    static void SelectEngraved(pb.common.Rune rune)
    {
        // The slot enum starts at 1 and the list elements at 0, so RS_2 maps to
        // "EngravedRuneSlotList1".
        GameFixture.TapWhen("EngravedRuneSlotList" + ((int)rune.data.position - 1) + "/SlotToggle/m_UncheckBtn");
        GameFixture.RunUntil(() => GameFixture.Text("EngravedRuneDetail/RuneName") == Name(rune));
        // Gives the detail's buttons time to start before the caller taps them.
        Host.Wait(0.2f);
    }

    internal static void CloseCard()
    {
        // The power-up panel covers the card sheet, so it is closed first when open.
        if (GameFixture.Active("PanelRuneUp(Clone)") != null) Host.Tap("PanelRuneUp(Clone)/CloseBtn");
        Host.Tap("PanelCard(Clone)/CloseBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelCard(Clone)") == null);
    }

    static int EngravedShown(commdef.RUNE_SLOT slot)
    {
        // Returns 0 or 1 so tests can compare a slot's shown state as a count.
        return GameFixture.Active("EngravedRuneSlotList" + ((int)slot - 1)) == null ? 0 : 1;
    }

    [Fact]
    public void Rune26_EngraveABagRuneOnAnEmptySlot()
    {
        Fresh();
        // RS_2 is emptied first so Engrave takes the empty-slot path and shows the bind hint, not
        // the replace hint.
        pb.common.Card card = MainCard(commdef.RUNE_SLOT.RS_2, null);
        pb.common.Rune rune = BagRune(commdef.RUNE_SLOT.RS_2, 1, 0);
        GameFixture.EnterCity();
        OpenRuneTab(card.id);
        Assert.Equal(0, EngravedShown(commdef.RUNE_SLOT.RS_2));

        SelectBagRune(rune);
        Host.Tap("BagRuneDetail/EngraveBtn");
        GameFixture.RunUntil(() => GameFixture.Text("PanelEngraveRuneConfirm(Clone)/Content") == GameFixture.Ui(garravex.UIText.popup_engrave_rune_bind_hint));
        Host.Tap("PanelEngraveRuneConfirm(Clone)/OkBtn");

        // The UI is awaited first; the server checks then confirm the rune moved from the bag into
        // the slot.
        GameFixture.RunUntil(() => EngravedShown(commdef.RUNE_SLOT.RS_2) == 1);
        Assert.Equal(rune.id, Engraved(card, commdef.RUNE_SLOT.RS_2).id);
        Assert.False(InBag(rune));
        CloseCard();
    }

    [Fact]
    public void Rune26_ReplaceAnEngravedRune_AStrongOneAsksTwice()
    {
        Fresh();
        // a weak engraved rune: one confirmation, and the old rune is gone
        pb.common.Card card = MainCard(commdef.RUNE_SLOT.RS_1, NewRune(commdef.RUNE_SLOT.RS_1, 1, 0));
        pb.common.Rune rune = BagRune(commdef.RUNE_SLOT.RS_1, 1, 0);
        GameFixture.EnterCity();
        OpenRuneTab(card.id);
        SelectBagRune(rune);
        Host.Tap("BagRuneDetail/EngraveBtn");
        GameFixture.RunUntil(() => GameFixture.Text("PanelEngraveRuneReplaceConfirm(Clone)/Content") == GameFixture.Ui(garravex.UIText.popup_engrave_rune_replace_hint_1));
        Host.Tap("PanelEngraveRuneReplaceConfirm(Clone)/OkBtn");
        // Waits for both the server's change and the panel closing, so the next setup does not
        // race the first replacement.
        GameFixture.RunUntil(() => Engraved(card, commdef.RUNE_SLOT.RS_1).id == rune.id && GameFixture.Active("PanelEngraveRuneReplaceConfirm(Clone)") == null);
        Assert.False(InBag(rune));

        // the mistake: the rune to replace is level 9, so the panel warns a second time before it sends
        pb.common.Rune strong = NewRune(commdef.RUNE_SLOT.RS_1, 1, 9);
        // MainCard drops the first replacement without returning it to the bag, because it is in
        // s_Made.
        MainCard(commdef.RUNE_SLOT.RS_1, strong);
        // Makes sure the first replacement rune is not left in the bag before the second round.
        lock (World) Dev.rune.RemoveAll(r => r.id == rune.id);
        pb.common.Rune next = BagRune(commdef.RUNE_SLOT.RS_1, 1, 0);
        // Logs in again so the client sees the server-side changes made above.
        GameFixture.EnterCity();
        OpenRuneTab(card.id);
        SelectBagRune(next);
        Host.Tap("BagRuneDetail/EngraveBtn");
        GameFixture.RunUntil(() => GameFixture.Text("PanelEngraveRuneReplaceConfirm(Clone)/Content") == GameFixture.Ui(garravex.UIText.popup_engrave_rune_replace_hint_1));
        Host.Tap("PanelEngraveRuneReplaceConfirm(Clone)/OkBtn");
        GameFixture.RunUntil(() => GameFixture.Text("PanelEngraveRuneReplaceConfirm(Clone)/Content") == GameFixture.Ui(garravex.UIText.popup_engrave_rune_replace_hint_2));
        // After the first OK the server still holds the strong rune, which shows nothing was sent
        // yet.
        Assert.Equal(strong.id, Engraved(card, commdef.RUNE_SLOT.RS_1).id);
        Host.Tap("PanelEngraveRuneReplaceConfirm(Clone)/OkBtn");
        GameFixture.RunUntil(() => Engraved(card, commdef.RUNE_SLOT.RS_1).id == next.id);
        // The replaced rune does not return to the bag; replacing destroys it.
        Assert.False(InBag(strong));
        CloseCard();
    }

    [Fact]
    public void Rune26_RemoveAnEngravedRuneForGold_ShortOfGoldAsksForGold()
    {
        Fresh();
        pb.common.Rune rune = NewRune(commdef.RUNE_SLOT.RS_2, 2, 0);
        pb.common.Card card = MainCard(commdef.RUNE_SLOT.RS_2, rune);
        // The cost comes from the table row for star 2, matching the rune's star above; change
        // both together. For example, if remove_cost were 500, gold is set to 499, one short.
        int cost = DbcManagerRuneUp(2).remove_cost;
        int gold;
        lock (World) { gold = Dev.gold; Dev.gold = cost - 1; }
        try
        {
            // the mistake: less gold than the removal costs; the gold shortage panel, nothing sent
            GameFixture.EnterCity();
            OpenRuneTab(card.id);
            SelectEngraved(rune);
            Host.Tap("EngravedRuneDetail/RemoveBtn");
            // The confirmation shows the cost through string.Format, so its text proves which cost
            // the panel used.
            GameFixture.RunUntil(() => GameFixture.Text("PanelRemoveBagCardRuneConfirm(Clone)/Content") == string.Format(GameFixture.Ui(garravex.UIText.popup_remove_rune), cost));
            Host.Tap("PanelRemoveBagCardRuneConfirm(Clone)/OkBtn");
            GameFixture.RunUntil(() => GameFixture.Active("PanelGoldDeficiency(Clone)") != null);
            // With too little gold the rune stays engraved on the server, so nothing was sent.
            Assert.Equal(rune.id, Engraved(card, commdef.RUNE_SLOT.RS_2).id);
        }
        finally
        {
            // Gold goes back before the second half, which must be able to pay.
            lock (World) Dev.gold = gold;
        }

        GameFixture.EnterCity();
        OpenRuneTab(card.id);
        SelectEngraved(rune);
        Host.Tap("EngravedRuneDetail/RemoveBtn");
        GameFixture.TapWhen("PanelRemoveBagCardRuneConfirm(Clone)/OkBtn");
        GameFixture.RunUntil(() => EngravedShown(commdef.RUNE_SLOT.RS_2) == 0);
        Assert.Null(Engraved(card, commdef.RUNE_SLOT.RS_2));
        Assert.True(InBag(rune));
        // The server charges exactly remove_cost, and the rune goes back to the bag rather than
        // being lost.
        Assert.Equal(gold - cost, Gold());
        CloseCard();
        // Checked after CloseCard, on the city's gold, formatted with N0 group separators.
        Assert.Equal((gold - cost).ToString("N0"), GameFixture.Text("CityUI/Container/Gold"));
    }

    [Fact]
    public void Rune26_RemoveIsFreeWhileTheActivityIsOpen()
    {
        Fresh();
        pb.common.Rune rune = NewRune(commdef.RUNE_SLOT.RS_2, 3, 0);
        pb.common.Card card = MainCard(commdef.RUNE_SLOT.RS_2, rune);
        // The test relies on the current time falling between open_utc and expire_utc, so the
        // free-removal activity counts as open.
        pb.activity.GameActivityInfo free = new pb.activity.GameActivityInfo
        {
            id = 900,
            open_utc = 0,
            activity_info = new pb.activity.SubActivityInfo { type = commdef.GAME_ACTIVITY_TYPE.GAT_RUNE_REMOVE_FREE, expire_utc = 4102444800 },
        };
        lock (World) World.GameActivities.Add(free);
        try
        {
            int gold = Gold();
            GameFixture.EnterCity();
            OpenRuneTab(card.id);
            SelectEngraved(rune);
            Host.Tap("EngravedRuneDetail/RemoveBtn");
            // The open activity makes the confirmation show a cost of 0.
            GameFixture.RunUntil(() => GameFixture.Text("PanelRemoveBagCardRuneConfirm(Clone)/Content") == string.Format(GameFixture.Ui(garravex.UIText.popup_remove_rune), 0));
            Host.Tap("PanelRemoveBagCardRuneConfirm(Clone)/OkBtn");
            GameFixture.RunUntil(() => EngravedShown(commdef.RUNE_SLOT.RS_2) == 0);
            Assert.True(InBag(rune));
            Assert.Equal(gold, Gold());
            CloseCard();
        }
        finally
        {
            // The activity is taken away even on failure, so other removal tests pay gold again.
            lock (World) World.GameActivities.Remove(free);
        }
    }

    [Fact]
    public void Rune26_SellABagRune_AStrongOneAsksTwice()
    {
        Fresh();
        pb.common.Rune rune = BagRune(commdef.RUNE_SLOT.RS_1, 1, 0);
        // A 5-star rune is what triggers the second sale warning.
        pb.common.Rune strong = BagRune(commdef.RUNE_SLOT.RS_2, 5, 0);
        int gold = Gold();
        GameFixture.EnterCity();
        OpenRuneTab(Dev.main_card_id);
        SelectBagRune(rune);
        Host.Tap("BagRuneDetail/SellBtn");
        GameFixture.RunUntil(() => GameFixture.Text("PanelSellRuneConfirm(Clone)/Content") == string.Format(GameFixture.Ui(garravex.UIText.popup_sell_with_gold), rune.price));
        Host.Tap("PanelSellRuneConfirm(Clone)/OkBtn");
        // The client's own gold is awaited so the client has processed the sale before the server
        // is checked.
        GameFixture.RunUntil(() => Data.PlayerDataMgr.User.BaseAttr.Gold == gold + rune.price);
        Assert.False(InBag(rune));
        Assert.Equal(gold + rune.price, Gold());

        // the mistake: a 5-star rune, so the sale asks again
        SelectBagRune(strong);
        Host.Tap("BagRuneDetail/SellBtn");
        GameFixture.TapWhen("PanelSellRuneConfirm(Clone)/OkBtn");
        // The first OK only swaps the panel's text to the high-quality warning and sends nothing,
        // as the next assert shows.
        GameFixture.RunUntil(() => GameFixture.Text("PanelSellRuneConfirm(Clone)/Content") == GameFixture.Ui(garravex.UIText.popup_sell_high_quality_rune_hint));
        Assert.True(InBag(strong));
        Host.Tap("PanelSellRuneConfirm(Clone)/OkBtn");
        GameFixture.RunUntil(() => !InBag(strong) && Data.PlayerDataMgr.User.BaseAttr.Gold == gold + rune.price + strong.price);
        CloseCard();
        // Each made rune has price 150, so the city ends 300 above the starting gold.
        Assert.Equal((gold + rune.price + strong.price).ToString("N0"), GameFixture.Text("CityUI/Container/Gold"));
    }

    static garravex.RuneUp DbcManagerRuneUp(int star) { return DbcManager.GetRuneUp(star); }

    /// <summary>Taps the power-up button (×1 or ×10) and waits for the run to end with the rune one level up.</summary>
    static void RuneUp(string button, pb.common.Rune rune, int level)
    {
        int gold = Gold();
        // up_cost is indexed by the current level, so level 0 costs up_cost[0]. Precondition:
        // rune.data.level equals level when this is called.
        int cost = DbcManager.GetRuneUp(rune.data.star).up_cost[level];
        Host.Tap("TableRuneUp(Clone)/" + button);
        // The run has ended when the server's level rose by one, the panel shows the new name and
        // the button is back.
        GameFixture.RunUntil(() => rune.data.level == level + 1
            && GameFixture.Text("TableRuneUp(Clone)/RuneName") == Name(rune)
            && GameFixture.Active("TableRuneUp(Clone)/RuneUpBtn") != null);
        // The same amount must leave the server's gold and the panel's own-gold text, which proves
        // a single step was paid.
        Assert.Equal(gold - cost, Gold());
        Assert.Equal((gold - cost).ToString("N0"), GameFixture.Text("PanelRuneUp(Clone)/OwnGold"));
    }

    [Fact]
    public void Rune27_PowerUpABagRune_x1AndX10_AtTheTopLevelItStops()
    {
        Fresh();
        pb.common.Rune rune = BagRune(commdef.RUNE_SLOT.RS_1, 1, 0);
        pb.common.Rune top = BagRune(commdef.RUNE_SLOT.RS_2, 1, DbcManager.GetConfig().rune_max_level);
        GameFixture.EnterCity();
        OpenRuneTab(Dev.main_card_id);
        SelectBagRune(rune);
        Host.Tap("BagRuneDetail/PowerupBtn");
        GameFixture.RunUntil(() => GameFixture.Active("TableRuneUp(Clone)/RuneUpBtn") != null);
        RuneUp("RuneUpBtn", rune, 0);
        // ×10 runs until a step succeeds; the stand-in's steps always do
        RuneUp("RuneUp10Btn", rune, 1);
        Host.Tap("PanelRuneUp(Clone)/CloseBtn");

        // the mistake: a rune at the top level; the panel says so and sends nothing
        SelectBagRune(top);
        Host.Tap("BagRuneDetail/PowerupBtn");
        GameFixture.TapWhen("TableRuneUp(Clone)/RuneUpBtn");
        GameFixture.Alert(GameFixture.Ui(garravex.UIText.alert_rune_reach_max_level));
        // The server's level is unchanged, so the top-level check stops on the client.
        Assert.Equal(DbcManager.GetConfig().rune_max_level, top.data.level);
        CloseCard();
    }

    [Fact]
    public void Rune27_PowerUpARuneOfAPrefixBag_ItsDetailStaysAtTheNewLevel()
    {
        Fresh();
        pb.common.Rune rune = BagRune(commdef.RUNE_SLOT.RS_1, 1, 0);
        // The prefix is set before login so the client lists the rune under the RP_ADVANTAGE bag.
        lock (World) rune.data.rune_prefix = new pb.common.RunePrefixData { prefix = commdef.RUNE_PREFIX.RP_ADVANTAGE };
        GameFixture.EnterCity();
        OpenRuneTab(Dev.main_card_id);
        // the bags by prefix: the rune's prefix, then the rune's cell in it
        Host.Tap("TableCardRune(Clone)/RunePrefixToggle");
        CardRunePrefixSlot prefix = null;
        GameFixture.RunUntil(() => (prefix = Cell<CardRunePrefixSlot>("RunePrefixSlotParent", s => s.RunePrefix == commdef.RUNE_PREFIX.RP_ADVANTAGE)) != null);
        Host.Tap(prefix.SlotBtn.gameObject);
        RuneBagSlot cell = null;
        GameFixture.RunUntil(() => (cell = Cell<RuneBagSlot>("RunePrefixBagGridLayout/m_Content", s => s.RuneId == rune.id)) != null);
        Host.Tap(cell.SlotToggle.uncheckBtn.gameObject);
        GameFixture.RunUntil(() => GameFixture.Text("BagRuneDetail/RuneName") == Name(rune));
        Host.Tap("BagRuneDetail/PowerupBtn");
        GameFixture.RunUntil(() => GameFixture.Active("TableRuneUp(Clone)/RuneUpBtn") != null);
        RuneUp("RuneUpBtn", rune, 0);
        // the power-up closed, the rune's detail shows it again, one level up
        Host.Tap("PanelRuneUp(Clone)/CloseBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelRuneUp(Clone)") == null);
        // Lets the detail refresh before its name is compared with the new level's name.
        GameFixture.Frames();
        Assert.Equal(Name(rune), GameFixture.Text("BagRuneDetail/RuneName"));
        CloseCard();
    }

    [Fact]
    public void Rune27_PowerUpAnEngravedRune_PastPlus8AnExtraAttributeAppears()
    {
        Fresh();
        // Level 8 is one step below the level where the extra attribute appears; the second rune
        // fills RS_1 so there are two engraved slots to choose between.
        pb.common.Rune rune = NewRune(commdef.RUNE_SLOT.RS_3, 2, 8), other = NewRune(commdef.RUNE_SLOT.RS_1, 1, 0);
        MainCard(commdef.RUNE_SLOT.RS_1, other);
        pb.common.Card card = MainCard(commdef.RUNE_SLOT.RS_3, rune);
        GameFixture.EnterCity();
        OpenRuneTab(card.id);
        // the engraved slots are one group: the one chosen last is the one checked
        SelectEngraved(other);
        SelectEngraved(rune);
        // Slot 0's check button is inactive, so picking RS_3 unchecked RS_1.
        Assert.Null(GameFixture.Active("EngravedRuneSlotList0/SlotToggle/m_CheckBtn"));
        Host.Tap("EngravedRuneDetail/PowerupBtn");
        GameFixture.RunUntil(() => GameFixture.Active("TableRuneUp(Clone)/RuneUpBtn") != null);
        Assert.Equal(GameFixture.Ui(garravex.UIText.text_extra_attr_appear), GameFixture.Text("TableRuneUp(Clone)/AttrUpInstruction"));
        // At +8 the rune has no extra attributes, so the list's first row is absent.
        Assert.Null(GameFixture.Active("TableRuneUp(Clone)/ExtraAttrList0"));
        RuneUp("RuneUpBtn", rune, 8);
        // at +9 the extra attribute is there, announced as new
        pb.common.RuneAttrData extra = Assert.Single(rune.data.extra_attr);
        Assert.NotNull(GameFixture.Active("TableRuneUp(Clone)/ExtraAttrList0"));
        Assert.StartsWith(DbcManager.GetAttrName(extra.attr_type) + " +", GameFixture.Text("TableRuneUp(Clone)/NewAttrText"));
        CloseCard();
    }

    [Fact]
    public void Rune27_PowerUpAStorageCardsRune_ShortOfGoldAsksForGold()
    {
        Fresh();
        // nothing in the tree opens the power-up for a storage card's rune; the panel is opened as the card sheet opens it
        pb.common.Rune rune = NewRune(commdef.RUNE_SLOT.RS_1, 1, 0);
        pb.common.Card card;
        lock (World)
        {
            // The first storage card takes this rune in RS_1, and whatever was there before is
            // dropped.
            card = Dev.card_in_storage.First();
            card.rune.RemoveAll(r => r.data.position == commdef.RUNE_SLOT.RS_1);
            card.rune.Add(rune);
        }
        GameFixture.EnterCity();
        // The panel is opened with the rune's owner, type, slot, rune id and card id, the same
        // fields the panel needs to find the rune.
        GameUI.Open(garravex.PanelId.rune_up, new MixedRuneInfo
        {
            RuneBelong = MixedRuneInfo.Belong.storage_card, RuneType = rune.data.type, SlotId = rune.data.position, RuneId = rune.id, CardId = card.id,
        });
        GameFixture.RunUntil(() => GameFixture.Active("TableRuneUp(Clone)/RuneUpBtn") != null);
        RuneUp("RuneUpBtn", rune, 0);

        // the mistake: less gold than the step costs; the gold shortage panel, nothing sent
        int gold = Gold();
        try
        {
            lock (World) Dev.gold = 0;
            GameFixture.EnterCity();
            GameUI.Open(garravex.PanelId.rune_up, new MixedRuneInfo
            {
                RuneBelong = MixedRuneInfo.Belong.storage_card, RuneType = rune.data.type, SlotId = rune.data.position, RuneId = rune.id, CardId = card.id,
            });
            GameFixture.TapWhen("TableRuneUp(Clone)/RuneUpBtn");
            GameFixture.RunUntil(() => GameFixture.Active("PanelGoldDeficiency(Clone)") != null);
            // The level stays at 1, the result of the first step, so the refused step changed
            // nothing on the server.
            Assert.Equal(1, rune.data.level);
        }
        finally
        {
            lock (World) Dev.gold = gold;
        }
    }

    [Fact]
    public void Rune27_TransformABagRunesPrefix_WithoutStonesItStops()
    {
        Fresh();
        pb.common.Rune rune = BagRune(commdef.RUNE_SLOT.RS_1, 1, 0);
        int gold = Gold();
        int stones;
        lock (World) stones = Dev.prefix_stone;
        GameFixture.EnterCity();
        OpenRuneTab(Dev.main_card_id);
        SelectBagRune(rune);
        Host.Tap("BagRuneDetail/PowerupBtn");
        GameFixture.TapWhen("PanelRuneUp(Clone)/m_TableToggleParent/TableToggle(Clone)/m_UncheckBtn");
        // NoPrefixText only shows for a rune without a prefix, which a new bag rune is.
        GameFixture.RunUntil(() => GameFixture.Active("TableRunePrefixTransform(Clone)/NoPrefixText") != null);
        Host.Tap("TableRunePrefixTransform(Clone)/PrefixTransformBtn");
        // The panel must show the name of whatever prefix the server chose, so the expected name
        // is read from the rune rather than fixed.
        GameFixture.RunUntil(() => rune.data.rune_prefix != null
            && GameFixture.Text("TableRunePrefixTransform(Clone)/PrefixName") == DbcManager.GetGlobalText(DbcManager.GetRunePrefix(rune.data.rune_prefix.prefix).name_lang_id)
            && GameFixture.Active("TableRunePrefixTransform(Clone)/PrefixTransformBtn") != null);
        Assert.Equal(gold - DbcManager.GetConfig().rune_prefix_transform_cost, Gold());
        // One transform uses one stone; with 3 stones the panel would show 2.
        Assert.Equal((stones - 1).ToString("N0"), GameFixture.Text("PanelRuneUp(Clone)/OwnRunePrefixStone"));
        Host.Tap("PanelRuneUp(Clone)/CloseBtn");

        // the mistake: no prefix stone left; the panel says so and sends nothing
        lock (World) Dev.prefix_stone = 0;
        try
        {
            GameFixture.EnterCity();
            OpenRuneTab(Dev.main_card_id);
            SelectBagRune(rune);
            Host.Tap("BagRuneDetail/PowerupBtn");
            GameFixture.TapWhen("PanelRuneUp(Clone)/m_TableToggleParent/TableToggle(Clone)/m_UncheckBtn");
            // The rune now has a prefix, so NoPrefixText is not awaited here; the button is tapped
            // directly.
            GameFixture.TapWhen("TableRunePrefixTransform(Clone)/PrefixTransformBtn");
            GameFixture.Alert(GameFixture.Ui(garravex.UIText.alert_rune_prefix_stone_not_enough));
            CloseCard();
        }
        finally
        {
            // The count after the one stone spent is put back, not the count from before the
            // transform.
            lock (World) Dev.prefix_stone = stones - 1;
        }
    }
}
