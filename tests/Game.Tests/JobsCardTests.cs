using System.Linq;
using UnityEngine;
using Xunit;

// The card bag (details, lock, main card, expand), summon, scroll fusion and storage, driven from the city's
// buttons as a player does. A test gives the dev player, on the server, the card it needs before logging in.
[Collection("session")]
public class JobsCardTests
{
    public JobsCardTests() { GameFixture.ResetWorld(); }

    static GameServer.World World { get { return GameFixture.Server.World; } }
    static pb.login.S_INIT_DATA Dev { get { return GameFixture.PlayerData(); } }

    /// <summary>A card of the server's making put in the dev player's bag.</summary>
    static int BagCard(int templateId, int star, int level)
    {
        lock (World)
        {
            int id = World.NextId();
            Dev.card_in_bag.Add(new pb.common.Card
            {
                id = id, template_id = templateId, star = star, level = level,
                base_attr = new pb.common.CardAttr { hp = 1000, attack = 100, defense = 50, speed = 100 },
                extra_attr = new pb.common.CardAttr(),
                spells = new pb.common.CardSpells { spell_level_1 = 1, spell_level_2 = 1 },
            });
            return id;
        }
    }

    [Fact]
    public void CardBag_ShowsDetails_LocksAndSetsMainCard()
    {
        // A six-star card sorts first in the bag, so the sheet opens on it.
        int id = BagCard(1003, 6, 1);
        int main = Dev.main_card_id;
        GameFixture.EnterCity();
        GameFixture.TapWhen("CardBtn/MainBtn");
        GameFixture.RunUntil(() => GameFixture.Active("TableCardInfo(Clone)/CardLockBtn") != null);
        // the full-screen panel hides the city's buttons
        Assert.Null(GameFixture.Active("MapBtn/AnimBtn"));
        Assert.Equal(DbcManager.GetGlobalText(DbcManager.GetCard(1003).name_lang_id), GameFixture.Text("TableCardInfo(Clone)/CardNameContainer/CardName"));
        Assert.Equal("1", GameFixture.Text("TableCardInfo(Clone)/CardLevel"));
        Assert.Equal(6, Enumerable.Range(0, 7).Count(i => GameFixture.Active("TableCardInfo(Clone)/StarList" + i + "Box/StarList" + i) != null));

        Host.Tap("TableCardInfo(Clone)/CardLockBtn");
        GameFixture.RunUntil(() => GameFixture.Active("TableCardInfo(Clone)/CardUnlockBtn") != null);
        Assert.True(Dev.card_in_bag.Single(c => c.id == id).locked);

        Host.Tap("TableCardInfo(Clone)/MainCardSetBtn");
        GameFixture.RunUntil(() => GameFixture.Active("TableCardInfo(Clone)/MainCardSettedBtn") != null);
        Assert.Equal(id, Dev.main_card_id);
        Assert.Equal(id, Data.PlayerDataMgr.User.BaseAttr.MainCardId);

        // the next card, the seed's 4-star at level 40: its stats as the level table makes them, its rates in percent
        Host.Tap("CardBagSlot(Clone)/SlotToggle/m_UncheckBtn#0");
        GameFixture.RunUntil(() => GameFixture.Text("TableCardInfo(Clone)/CardLevel") == "40");
        Assert.Equal("1400", GameFixture.Text("TableCardInfo(Clone)/HpAttr/AttrValue"));
        Assert.Equal("15%", GameFixture.Text("TableCardInfo(Clone)/CritRateAttr/AttrValue"));
        Assert.Equal("50%", GameFixture.Text("TableCardInfo(Clone)/CritDmgAttr/AttrValue"));

        // swiped up three rows, the bag shows its places past its cards: empty, with no card's marks
        Host.Swipe("CardBagSlot(Clone)#0", 0f, 300f);
        GameFixture.RunUntil(() => Host.Find("TileBagGridLayout").GetComponentsInChildren<CardBagSlot>().Any(c => c.EmptyBtn.gameObject.activeSelf));
        Assert.All(Host.Find("TileBagGridLayout").GetComponentsInChildren<CardBagSlot>().Where(c => c.EmptyBtn.gameObject.activeSelf),
            c => Assert.False(c.MainCardMark.activeInHierarchy || c.LockedMark.activeInHierarchy));

        Host.Tap("PanelCard(Clone)/CloseBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelCard(Clone)") == null);
        // The city's avatar follows the main card.
        Assert.NotNull(GameFixture.Active("CityUI/AvatarContainer/AvatarBackground"));
        lock (World)
        {
            Dev.main_card_id = main;
            Dev.card_in_bag.RemoveAll(c => c.id == id);
        }
    }

    [Fact]
    public void CardBag_ExpandedAsTiles_TheListShowsTheNewPlaces()
    {
        // A full bag seen as tiles, expanded from its expand cell.
        lock (World) Dev.bag_capacity = Dev.card_in_bag.Count;
        GameFixture.EnterCity();
        GamePrefs.SaveCardView(CardView.tile);
        try
        {
            GameFixture.TapWhen("CardBtn/MainBtn");
            GameFixture.TapWhen("TileBagGridLayout/m_Content/CardBagSlot(Clone)/ExpandBtn");
            GameFixture.TapWhen("PanelBagExpand(Clone)/GoldExpandBtn");
            // the tiles show the new places after the cards
            GameFixture.RunUntil(() => Host.Find("TileBagGridLayout").GetComponentsInChildren<CardBagSlot>().Any(c => c.EmptyBtn.gameObject.activeSelf));
            Assert.Equal(Dev.card_in_bag.Count + 5, Data.PlayerDataMgr.User.BaseAttr.BagCapacity);
            // switched to the list, they follow the cards there too
            Host.Tap("ViewToggle/m_UncheckBtn");
            GameFixture.Frames();
            Assert.Contains(Host.Find("ListBagGridLayout").GetComponentsInChildren<CardBagSlot>(), c => c.EmptyBtn.gameObject.activeSelf);
            Host.Tap("PanelCard(Clone)/CloseBtn");
            GameFixture.RunUntil(() => GameFixture.Active("PanelCard(Clone)") == null);
        }
        finally
        {
            GamePrefs.SaveCardView(CardView.tile);
        }
    }

    [Fact]
    public void Summon_FullBag_OffersExpandAndExpands()
    {
        int capacity;
        lock (World)
        {
            capacity = Dev.bag_capacity;
            Dev.bag_capacity = Dev.card_in_bag.Count;
        }
        long gold = Dev.gold;
        GameFixture.EnterCity();
        GameFixture.TapWhen("SummonBtn/MainBtn");
        GameFixture.TapWhen("SummonBar(Clone)/BarToggle/m_UncheckBtn#0");
        GameFixture.TapWhen("PanelSummon(Clone)/SummonBtn");
        // The mistake: a full bag; the bag expansion opens instead of a summon, telling the count and the 5 slots it adds.
        int full = Dev.card_in_bag.Count;
        GameFixture.RunUntil(() => !string.IsNullOrEmpty(GameFixture.Text("PanelBagFullExpand(Clone)/Content")));
        Assert.Contains("Card bag full " + full + "/" + full, GameFixture.Text("PanelBagFullExpand(Clone)/Content"));
        Assert.Contains("Expand bag slot +5", GameFixture.Text("PanelBagFullExpand(Clone)/Content"));
        GameFixture.TapWhen("PanelBagFullExpand(Clone)/GoldExpandBtn");
        GameFixture.RunUntil(() => Data.PlayerDataMgr.User.BaseAttr.BagCapacity == full + 5);
        Assert.Equal(full + 5, Dev.bag_capacity);
        Assert.True(Dev.gold < gold);
        Host.Tap("PanelSummon(Clone)/CloseBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelSummon(Clone)") == null);
        lock (World) Dev.bag_capacity = capacity;
    }

    [Fact]
    public void Summon_Scroll_ShowsTheNewCard()
    {
        lock (World) Dev.scroll.Find(s => s.type == commdef.SCROLL_TYPE.SCROLL_FIRE).number = 5;
        int cards = Dev.card_in_bag.Count;
        GameFixture.EnterCity();
        GameFixture.TapWhen("SummonBtn/MainBtn");
        GameFixture.RunUntil(() => GameFixture.Active("SummonBar(Clone)#1") != null);
        SummonBar[] bars = Enumerable.Range(0, 20).Select(i => GameFixture.Active("SummonBar(Clone)#" + i)).Where(b => b != null)
            .Select(b => b.GetComponent<SummonBar>()).ToArray();
        // The diamond summon counts the diamonds under their name and a colon.
        Assert.Contains(bars, b => b.ScrollCountText.text == "Diamond: ");
        Assert.Null(GameFixture.Active("PanelSummon(Clone)/SummonLockedBtn"));
        // The fire scroll's bar.
        GameObject bar = bars.First(b => b.ScrollType == commdef.SCROLL_TYPE.SCROLL_FIRE).gameObject;
        Host.Tap(bar.transform.Find("BarToggle/m_UncheckBtn").gameObject);
        GameFixture.TapWhen("PanelSummon(Clone)/SummonBtn");
        Host.Tap("PanelSummon(Clone)/SkipBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelSummonResult(Clone)") != null, 40f);
        Assert.Equal(cards + 1, Dev.card_in_bag.Count);
        Assert.Equal(4, Dev.scroll.Find(s => s.type == commdef.SCROLL_TYPE.SCROLL_FIRE).number);
        GameFixture.TapWhen("PanelSummonResult(Clone)/OkBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelSummonResult(Clone)") == null);
    }

    [Fact]
    public void ScrollFusion_MakesAHigherScroll()
    {
        lock (World) Dev.scroll.Find(s => s.type == commdef.SCROLL_TYPE.SCROLL_UNKNOWN).number = 12;
        int mystic = Dev.scroll.Find(s => s.type == commdef.SCROLL_TYPE.SCROLL_MYSTIC).number;
        GameFixture.EnterCity();
        GameFixture.TapWhen("ScrollFusionBtn/MainBtn");
        GameFixture.TapWhen("ScrollFusionBar(Clone)/BarToggle/m_UncheckBtn#0");
        GameFixture.TapWhen("PanelScrollFusion(Clone)/FusionBtn");
        GameFixture.TapWhen("PanelScrollFusionConfirm(Clone)/OkBtn");
        GameFixture.RunUntil(() => Dev.scroll.Find(s => s.type == commdef.SCROLL_TYPE.SCROLL_MYSTIC).number == mystic + 1);
        GameFixture.RunUntil(() => Data.PlayerDataMgr.User.ScrollType2Count[commdef.SCROLL_TYPE.SCROLL_UNKNOWN] == 2);
        Assert.Equal(2, Dev.scroll.Find(s => s.type == commdef.SCROLL_TYPE.SCROLL_UNKNOWN).number);
        Host.Wait(3f);
        Host.Tap("PanelScrollFusion(Clone)/CloseBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelScrollFusion(Clone)") == null);
    }

    [Fact]
    public void Storage_MovesACardAndExpands()
    {
        int id = BagCard(1003, 6, 1);
        int storage = Dev.storage_capacity;
        GameFixture.EnterCity();
        GameFixture.TapWhen("StorageBtn/MainBtn");
        GameFixture.RunUntil(() => GameFixture.Active("CardStorageBagSlot(Clone)#0") != null);
        Host.Tap("CardStorageBagSlot(Clone)/SlotToggle/m_UncheckBtn#0");
        GameFixture.TapWhen("PanelStorage(Clone)/Bag2StorageBtn");
        GameFixture.RunUntil(() => Data.PlayerDataMgr.User.CardId2StorageCardInfo.ContainsKey(id));
        Assert.Contains(Dev.card_in_storage, c => c.id == id);
        Assert.Equal(Dev.card_in_storage.Count.ToString(), GameFixture.Text("PanelStorage(Clone)/StorageCurrentCapacity"));
        // opened again, the bag's last row is filled out with a cell that holds no card, and shows no mark
        Host.Tap("PanelStorage(Clone)/CloseBtn");
        GameFixture.TapWhen("StorageBtn/MainBtn");
        GameFixture.RunUntil(() => Host.Find("BagGridLayout").GetComponentsInChildren<CardStorageBagSlot>().Any(c => c.SlotToggle.data == null));
        Assert.All(Host.Find("BagGridLayout").GetComponentsInChildren<CardStorageBagSlot>().Where(c => c.SlotToggle.data == null),
            c => Assert.False(c.MainCardMark.activeInHierarchy || c.DefenseMark.activeInHierarchy));

        GameFixture.TapWhen("PanelStorage(Clone)/StorageExpandBtn");
        GameFixture.RunUntil(() => !string.IsNullOrEmpty(GameFixture.Text("PanelStorageExpand(Clone)/Content")));
        Assert.Contains("Storage space " + Dev.card_in_storage.Count + "/" + storage, GameFixture.Text("PanelStorageExpand(Clone)/Content"));
        GameFixture.TapWhen("PanelStorageExpand(Clone)/GoldExpandBtn");
        GameFixture.RunUntil(() => Data.PlayerDataMgr.User.BaseAttr.StorageCapacity == storage + 5);
        Assert.Equal(storage + 5, Dev.storage_capacity);
        Host.Tap("PanelStorage(Clone)/CloseBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelStorage(Clone)") == null);
        lock (World) Dev.card_in_storage.RemoveAll(c => c.id == id);
    }

    [Fact]
    public void Awaken_AwakensTheCard()
    {
        int id = BagCard(1001, 6, 1);
        lock (World) foreach (pb.common.EssenceInfo e in Dev.essence) e.number = 20;
        GameFixture.EnterCity();
        GameFixture.TapWhen("CardBtn/MainBtn");
        // The sheet's third tab: awaken. It shows each essence the card takes: magic and its school's, at each level that asks some.
        GameFixture.TapWhen("m_TableToggleParent/TableToggle(Clone)/m_UncheckBtn#1");
        int born = DbcManager.GetCard(1001).born_star;
        int essences = new[] { commdef.AWAKEN_MATERIAL.ESSENCE_MAGIC, commdef.AWAKEN_MATERIAL.ESSENCE_FIRE }
            .Sum(t => Enumerable.Range(1, 3).Count(l => DbcManager.GetAwakenMaterialCount(born, t, (commdef.ESSENCE_LEVEL)l) > 0));
        GameFixture.RunUntil(() => Enumerable.Range(0, 7).Count(i => GameFixture.Active("TableCardAwaken(Clone)/AwakenMaterialList" + i) != null) == essences);
        GameFixture.TapWhen("TableCardAwaken(Clone)/AwakenBtn");
        GameFixture.TapWhen("PanelCardAwakenConfirm(Clone)/OkBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelCardAwaken(Clone)") != null);
        Assert.True(Dev.card_in_bag.Single(c => c.id == id).awakened);
        Assert.True(Data.PlayerDataMgr.User.CardId2BagCardInfo[id].Awakened);
        Assert.Equal(18, Dev.essence.Find(e => e.type == commdef.AWAKEN_MATERIAL.ESSENCE_FIRE && e.level == commdef.ESSENCE_LEVEL.LOW).number);
        GameFixture.TapWhen("PanelCardAwaken(Clone)/PanelBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelCardAwaken(Clone)") == null);

        lock (World) Dev.card_in_bag.RemoveAll(c => c.id == id);
    }

    [Fact]
    public void Awaken_WithoutTheEssence_SaysSo()
    {
        // The seed holds no water essence.
        int id = BagCard(1002, 6, 1);
        GameFixture.EnterCity();
        GameFixture.TapWhen("CardBtn/MainBtn");
        GameFixture.TapWhen("m_TableToggleParent/TableToggle(Clone)/m_UncheckBtn#1");
        GameFixture.TapWhen("TableCardAwaken(Clone)/AwakenBtn");
        GameFixture.TapWhen("PanelCardAwakenConfirm(Clone)/OkBtn");
        GameFixture.RunUntil(() => GameFixture.Text("PanelAlert(Clone)/Content") == DbcManager.GetUIText(garravex.UIText.alert_material_not_enough));
        Assert.False(Dev.card_in_bag.Single(c => c.id == id).awakened);
        Host.Tap("PanelAlert(Clone)/OkBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelAlert(Clone)") == null);
        lock (World) Dev.card_in_bag.RemoveAll(c => c.id == id);
    }

    [Fact]
    public void CardUp_PowersUpWithAMaterial()
    {
        // Two six-star cards sort first: the first is powered up, the second is its material.
        int id = BagCard(1003, 6, 1), material = BagCard(1003, 6, 1);
        GameFixture.EnterCity();
        GameFixture.TapWhen("CardUpBtn/MainBtn");
        // A long press on the first card shows its detail (and, released, picks it).
        GameFixture.RunUntil(() => GameFixture.Active("CardUpBagSlot(Clone)/SlotToggle/m_UncheckBtn#0") != null);
        Host.Wait(0.2f);
        Host.Press("CardUpBagSlot(Clone)/SlotToggle/m_UncheckBtn#0", 0.6f);
        GameFixture.RunUntil(() => GameFixture.Text("PanelCardDetail(Clone)/CardName") == DbcManager.GetGlobalText(DbcManager.GetCard(1003).name_lang_id));
        // its passive spell's slot shows no mana potions nor cost
        TooltipSpellSlot passive = Host.Find("PanelCardDetail(Clone)").GetComponentsInChildren<TooltipSpellSlot>().First(s => !s.ManaPotionContainer.activeSelf);
        Assert.False(passive.LeftManaPotionMask.activeInHierarchy || passive.ManaCost.gameObject.activeInHierarchy);
        GameFixture.TapWhen("PanelCardDetail(Clone)/CloseBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelCardDetail(Clone)") == null);
        // The mistake: no material chosen yet.
        GameFixture.TapWhen("PanelCardUp(Clone)/CardUpLockedBtn");
        GameFixture.RunUntil(() => GameFixture.Text("PanelAlert(Clone)/Content") == DbcManager.GetUIText(garravex.UIText.alert_please_select_material_card));
        Host.Tap("PanelAlert(Clone)/OkBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelAlert(Clone)") == null);

        GameFixture.TapWhen("CardUpBagSlot(Clone)/SlotToggle/m_UncheckBtn#0");
        GameFixture.TapWhen("PanelCardUp(Clone)/CardUpBtn");
        GameFixture.TapWhen("PanelCardUpConsumeConfirm(Clone)/OkBtn");
        GameFixture.RunUntil(() => { lock (World) return !Dev.card_in_bag.Any(c => c.id == material); });
        GameFixture.RunUntil(() => GameFixture.Active("PanelCardUpResult(Clone)") != null, 40f);
        pb.common.Card card;
        lock (World) card = Dev.card_in_bag.Single(c => c.id == id);
        Assert.True(card.level > 1 || card.exp > 0);
        Assert.False(Data.PlayerDataMgr.User.CardId2BagCardInfo.ContainsKey(material));
        lock (World) Dev.card_in_bag.RemoveAll(c => c.id == id);
    }

    /// <summary>GM commands typed in the map's chat, then back to the city.</summary>
    static void Gm(params string[] commands)
    {
        GameFixture.TapWhen("MapBtn/AnimBtn");
        foreach (string command in commands) GameFixture.Gm(command);
        GameFixture.TapWhen("PanelMap(Clone)/CloseBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelMap(Clone)") == null);
    }

    [Fact]
    public void CardFusion_MakesTheDemonCard()
    {
        // card_fusion: 1005 from 1004, 1001 and 1002, each awakened at the target's born star (5) and its top level,
        // as the GM command gives them.
        GameFixture.EnterCity();
        int cards = Dev.card_in_bag.Count;
        Gm(".card 1004 5 50 1", ".card 1001 5 50 1", ".card 1002 5 50 1");
        GameFixture.RunUntil(() => Data.PlayerDataMgr.User.CardId2BagCardInfo.Count == cards + 3);
        int a = Dev.card_in_bag[cards].id, b = Dev.card_in_bag[cards + 1].id, e = Dev.card_in_bag[cards + 2].id;
        long gold = Dev.gold;
        GameFixture.TapWhen("CardFusionBtn/MainBtn");
        // The mistake: no target chosen yet.
        GameFixture.TapWhen("PanelCardFusion(Clone)/FusionLockedBtn");
        GameFixture.RunUntil(() => GameFixture.Text("PanelAlert(Clone)/Content") == DbcManager.GetUIText(garravex.UIText.alert_please_select_card));
        Host.Tap("PanelAlert(Clone)/OkBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelAlert(Clone)") == null);

        GameFixture.TapWhen("CardFusionSlot(Clone)/SlotToggle_0/m_UncheckBtn");
        GameFixture.TapWhen("PanelCardFusion(Clone)/FusionBtn");
        GameFixture.TapWhen("PanelCardFusionConsumeConfirm(Clone)/OkBtn");
        GameFixture.RunUntil(() => Dev.card_in_bag.Any(c => c.template_id == 1005));
        Assert.DoesNotContain(Dev.card_in_bag, c => c.id == a || c.id == b || c.id == e);
        Assert.True(Dev.gold < gold);
        GameFixture.RunUntil(() => Data.PlayerDataMgr.User.CardId2BagCardInfo.Values.Any(c => c.TemplateId == 1005));
        Assert.False(Data.PlayerDataMgr.User.CardId2BagCardInfo.ContainsKey(a));
    }

    /// <summary>Checks the card's cell in the card-up bag (the target first, then its materials).</summary>
    static void TapCardUpCell(int id)
    {
        GameFixture.RunUntil(() => GameFixture.Active("CardUpBagSlot(Clone)#0") != null);
        Host.Wait(0.2f);
        GameObject cell = Enumerable.Range(0, 30).Select(i => GameFixture.Active("CardUpBagSlot(Clone)#" + i)).TakeWhile(c => c != null)
            .First(c => c.GetComponent<CardUpBagSlot>().CardInfo?.Id == id);
        Host.Tap(cell.transform.Find("SlotToggle/m_UncheckBtn").gameObject);
    }

    [Fact]
    public void CardUp_EvolvesToFiveStarsWithFourMaterialsAndItsReward()
    {
        // A four-star card at its top level evolves with four four-star cards (the bag holds only the main card besides, so all show).
        lock (World) Dev.card_in_bag.RemoveAll(c => c.id != Dev.main_card_id);
        int id = BagCard(1003, 4, 40);
        int[] materials = { BagCard(1003, 4, 1), BagCard(1003, 4, 1), BagCard(1003, 4, 1), BagCard(1003, 4, 1) };
        long gold = Dev.gold;
        int diamond = Dev.diamond;
        GameFixture.EnterCity();
        GameFixture.TapWhen("CardUpBtn/MainBtn");
        TapCardUpCell(id);
        TapCardUpCell(materials[0]);
        TapCardUpCell(materials[1]);
        TapCardUpCell(materials[2]);
        // The mistake: three materials where the star asks four (the panel names it a star error).
        GameFixture.TapWhen("PanelCardUp(Clone)/EvolveLockedBtn");
        GameFixture.RunUntil(() => GameFixture.Text("PanelAlert(Clone)/Content") == string.Format(DbcManager.GetUIText(garravex.UIText.alert_card_evolve_material_star_error), 4, 4, 4));
        Host.Tap("PanelAlert(Clone)/OkBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelAlert(Clone)") == null);

        TapCardUpCell(materials[3]);
        GameFixture.TapWhen("PanelCardUp(Clone)/EvolveBtn");
        GameFixture.TapWhen("PanelCardEvolveConsumeConfirm(Clone)/OkBtn");
        GameFixture.RunUntil(() => Dev.card_in_bag.Single(c => c.id == id).star == 5);
        Assert.DoesNotContain(Dev.card_in_bag, c => materials.Contains(c.id));
        Assert.Equal(gold - 4000, Dev.gold);
        GameFixture.RunUntil(() => Data.PlayerDataMgr.User.CardId2BagCardInfo[id].Star == 5);
        GameFixture.RunUntil(() => GameFixture.Active("PanelCardUpResult(Clone)") != null, 40f);

        // The player's first five-star card opens its evolve reward, the first day's given: shown after the result, and
        // again at the next log-in into the city.
        garravex.EvolveReward reward = DbcManager.GetEvolveReward(commdef.EVOLVE_CATEGORY.EC_FIRST_5_STAR);
        Assert.Equal(diamond + reward.daily_reward[0].count, Dev.diamond);
        // OK closes the result once its animations have played
        GameFixture.RunUntil(() =>
        {
            if (GameFixture.Active("PanelCardUpResult(Clone)/OkBtn") != null) Host.Tap("PanelCardUpResult(Clone)/OkBtn");
            Host.Wait(0.2f);
            return GameFixture.Active("PanelCardUpResult(Clone)") == null;
        });
        GameFixture.RunUntil(() => GameFixture.Text("PanelEvolveReward(Clone)/PanelName") == DbcManager.GetGlobalText(reward.name_lang_id));
        GameFixture.EnterCity();
        GameFixture.RunUntil(() => GameFixture.Text("PanelEvolveReward(Clone)/PanelName") == DbcManager.GetGlobalText(reward.name_lang_id));
        Host.Tap("PanelEvolveReward(Clone)/CloseBtn");
    }

    [Fact]
    public void CardUp_TopLevelCardRaisesASpell()
    {
        // At its top level the card takes a material of its family for a spell level only.
        int id = BagCard(1003, 6, 60), material = BagCard(1003, 6, 1);
        GameFixture.EnterCity();
        GameFixture.TapWhen("CardUpBtn/MainBtn");
        TapCardUpCell(id);
        TapCardUpCell(material);
        GameFixture.TapWhen("PanelCardUp(Clone)/CardUpBtn");
        GameFixture.TapWhen("PanelCardUpSpellOnlyConfirm(Clone)/OkBtn");
        GameFixture.TapWhen("PanelCardUpConsumeConfirm(Clone)/OkBtn");
        GameFixture.RunUntil(() => !Dev.card_in_bag.Any(c => c.id == material));
        pb.common.Card card = Dev.card_in_bag.Single(c => c.id == id);
        Assert.Equal(60, card.level);
        Assert.Equal(2, card.spells.spell_level_1);
        GameFixture.RunUntil(() => GameFixture.Active("PanelSpellLevelUp(Clone)") != null, 40f);
    }

    /// <summary>Checks the summon panel's bar that answers the test; returns it.</summary>
    static SummonBar SummonBar(int rows, System.Func<SummonInfo, bool> bar)
    {
        GameFixture.TapWhen("SummonBtn/MainBtn");
        GameFixture.RunUntil(() => GameFixture.Active("SummonBar(Clone)#1") != null);
        // The list builds the cells in view: swiped up by some rows, the later bars show.
        UIGridLayoutGroup grid = GameFixture.Active("PanelSummon(Clone)").GetComponent<PanelSummon>().GridLayoutGroup;
        Host.Swipe("SummonBar(Clone)#0", 0f, (grid.cellSize.y + grid.spacing.y) * rows);
        Host.Wait(0.2f);
        GameObject cell = Enumerable.Range(0, 30).Select(i => GameFixture.Active("SummonBar(Clone)#" + i)).TakeWhile(b => b != null)
            .First(b => b.GetComponent<SummonBar>().BarToggle.data is SummonInfo info && bar(info));
        Host.Tap(cell.transform.Find("BarToggle/m_UncheckBtn").gameObject);
        return cell.GetComponent<SummonBar>();
    }

    /// <summary>Checks the summon panel's bar that answers the test, then summons, skips the animation and waits for the result;
    /// returns the bar.</summary>
    static SummonBar SummonWith(int rows, System.Func<SummonInfo, bool> bar)
    {
        GameFixture.EnterCity();
        SummonBar checkedBar = SummonBar(rows, bar);
        GameFixture.TapWhen("PanelSummon(Clone)/SummonBtn");
        Host.Tap("PanelSummon(Clone)/SkipBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelSummonResult(Clone)") != null, 40f);
        return checkedBar;
    }

    [Fact]
    public void Summon_Pieces_ShowsTheirCard()
    {
        // The seed's dev holds 12 pieces of card 1005; a summon takes 10.
        int pieces = Dev.piece.Find(p => p.template_id == 1005).number;
        // Nine scroll bars (the six always listed and the dev's three others) lead the list, two a row; the pieces' follow.
        SummonBar bar = SummonWith(4, info => info.IsCardPiece && info.CardPieceTemplateId == 1005);
        Assert.Contains(Dev.card_in_bag, c => c.template_id == 1005);
        // its bar, reused from a scroll's as the list was swiped, shows no star range
        Assert.False(bar.SummonStar.gameObject.activeInHierarchy);
        Assert.Equal(pieces - 10, Dev.piece.Find(p => p.template_id == 1005).number);
        GameFixture.TapWhen("PanelSummonResult(Clone)/OkBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelSummonResult(Clone)") == null);
    }

    [Fact]
    public void Summon_Exclusive_GivesACardOfTheList()
    {
        System.Func<SummonInfo, bool> stone = info => !info.IsCardPiece && info.ScrollType == commdef.SCROLL_TYPE.SCROLL_STONE;
        // A list this device has not seen: the panel tells of it, and its Go picks the exclusive summon.
        GamePrefs.SaveExclusiveSummonRefreshedUtc(0);
        GameFixture.EnterCity();
        GameFixture.TapWhen("SummonBtn/MainBtn");
        GameFixture.TapWhen("PanelExclusiveSummonRefreshed(Clone)/GoBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelExclusiveSummonRefreshed(Clone)") == null);
        Assert.Equal(commdef.SCROLL_TYPE.SCROLL_STONE, GameFixture.Active("PanelSummon(Clone)").GetComponent<PanelSummon>().SelectedScrollType);
        // The exclusive list shows its cards before any exclusive summon.
        GameFixture.RunUntil(() => GameFixture.Active("ExclusiveSummonSlot(Clone)#0") != null);
        Assert.NotEmpty(Dev.stone_list[0].card_id);
        // The mistake: no exclusive scroll; its bar says what is lacking.
        GameFixture.TapWhen("PanelSummon(Clone)/SummonBtn");
        GameFixture.RunUntil(() => GameFixture.Text("PanelAlert(Clone)/Content") == DbcManager.GetGlobalText(DbcManager.GetSummon(commdef.SCROLL_TYPE.SCROLL_STONE).lack_desc_lang_id));
        Host.Tap("PanelAlert(Clone)/OkBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelAlert(Clone)") == null);
        Host.Tap("PanelSummon(Clone)/CloseBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelSummon(Clone)") == null);

        // an exclusive scroll, as the GM command gives it
        Gm(".scroll " + (int)commdef.SCROLL_TYPE.SCROLL_STONE + " 1");
        int cards = Dev.card_in_bag.Count;
        SummonWith(3, stone);
        Assert.Equal(cards + 1, Dev.card_in_bag.Count);
        Assert.Contains(Dev.card_in_bag.Last().template_id, Dev.stone_list[0].card_id);
        Assert.Equal(0, Dev.scroll.Find(s => s.type == commdef.SCROLL_TYPE.SCROLL_STONE).number);
        GameFixture.TapWhen("PanelSummonResult(Clone)/OkBtn");
        GameFixture.RunUntil(() => GameFixture.Active("PanelSummonResult(Clone)") == null);
    }
}
