/*
 * Popup listing the possible rewards of one world boss chest grade. The grade arrives as the
 * panel's open argument. OnOpen looks up that grade's loot row, fills the header texts, flattens
 * the row into a list of single-reward entries and gives the list length to a scroll optimizer.
 * Update ticks the optimizer each frame. The optimizer calls OnBuildCell to instantiate row
 * objects and OnUpdateCell to fill each row from the entry at the same index.
 */
using System.Collections.Generic;
using commdef;
using garravex;
using pb;
using UnityEngine;
using UnityEngine.UI;

// 世界BOSS宝箱中的物品信息
public class PanelWorldBossChestItem : PanelPopupLarge
{
    public Image ChestIcon;
    public Text ChestName;
    public Text RewardInstruction;
    public ScrollRect ItemScroll;
    public UIGridLayoutGroup GridLayoutGroup;
    public Button CloseBtn;

    /// <summary>
    /// Row prefab loaded in OnOpen; OnBuildCell instantiates it, so it has to be loaded before the
    /// optimizer is started.
    /// </summary>
    private Object mCellPrefab;
    /// <summary>
    /// Stays null until OnOpen runs, which is why Update checks it before ticking.
    /// </summary>
    private ScrollOptimizer1 mScrollOptimizer;
    /// <summary>
    /// One entry per reward row, in the fixed order BuildChestItemInfoList adds them; cell indices
    /// from the optimizer index straight into it.
    /// </summary>
    private List<WorldBossChestItemInfo> mChestItemInfoList = new List<WorldBossChestItemInfo>();

    private void Update()
    {
        if (null != mScrollOptimizer) mScrollOptimizer.Update();
    }

    protected override void OnPreStart()
    {
        // Hands the argument the panel was opened with, typed as a chest grade, to OnOpen.
        InvokeArgs<WORLD_BOSS_EVALUATING>(OnOpen);
    }

    protected override void OnStart()
    {
        CloseBtn.onClick.AddListener(OnCloseClick);
    }

    // 打开时调用
    private void OnOpen(WORLD_BOSS_EVALUATING chestGrade)
    {
        var chestInfo = DbcManager.GetWorldBossLoot(chestGrade);
        ChestIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", chestInfo.icon);
        ChestName.text = string.Format(DbcManager.GetUIText(UIText.text_xxx_chest_reward), chestInfo.name);
        RewardInstruction.text = string.Format(DbcManager.GetUIText(UIText.text_can_get_xxx_reward_below), chestInfo.loot_count);
        // The list has to be built before SetMaxCell below reads its count.
        BuildChestItemInfoList(chestInfo);
        mCellPrefab = ResourceManager.Load("Prefab/City/WorldBoss", "WorldBossChestItemBar");
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
        mScrollOptimizer.SetMaxCell(mChestItemInfoList.Count);
        // Starting is the last step, after the prefab, the callbacks and the cell count are all in
        // place.
        mScrollOptimizer.start = true;
    }

    private GameObject OnBuildCell(int index)
    {
        // Indices past the end of the list yield null, so no row object is created for them.
        return index < mChestItemInfoList.Count ? Instantiate(mCellPrefab) as GameObject : null;
    }

    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < mChestItemInfoList.Count)
        {
            var giftItemBar = cell as GiftItemBar;

            // Each entry has exactly one reward field set, and this branch order (scroll, rune,
            // essence, demon card, diamond, gold) matches the order the entries were added.
            if (SCROLL_TYPE.SCROLL_TYPE_NONE != mChestItemInfoList[index].LootScrollType)
            {
                giftItemBar.SetScrollWithStar(mChestItemInfoList[index].LootScrollType, mChestItemInfoList[index].LootScrollCount);
            }
            else if (mChestItemInfoList[index].IsLootRune)
            {
                // The entry holds only a flag for runes, with no count, so a fixed 1 is passed
                // here; the essence branch below works the same way.
                giftItemBar.SetRuneCategory(1);
            }
            else if (mChestItemInfoList[index].IsLootEssence)
            {
                giftItemBar.SetEssenceCategory(1);
            }
            else if (mChestItemInfoList[index].LootDemonCardCount > 0)
            {
                giftItemBar.SetDemonCard(mChestItemInfoList[index].LootDemonCardCount);
            }
            else if (mChestItemInfoList[index].LootDiamondCount > 0)
            {
                giftItemBar.SetResource(GAME_RESOURCE_TYPE.GR_DIAMOND, mChestItemInfoList[index].LootDiamondCount);
            }
            else if (mChestItemInfoList[index].LootGoldCount > 0)
            {
                giftItemBar.SetResource(GAME_RESOURCE_TYPE.GR_GOLD, mChestItemInfoList[index].LootGoldCount);
            }
        }
    }

    /// <summary> 构建宝箱物品信息列表 </summary>
    private void BuildChestItemInfoList(WorldBossLoot dbcWorldBossLoot)
    {
        // A pack-based reward is listed only when its pack id is non-zero and its drop rate is
        // above zero; a zero rate hides it even if the pack exists.
        if (0 != dbcWorldBossLoot.loot_scroll_pack_id && dbcWorldBossLoot.loot_scroll_rate > 0)
        {
            var scrollLootPack = DbcManager.GetScrollLootPack(dbcWorldBossLoot.loot_scroll_pack_id);
            for (int i = 0; i < scrollLootPack.loot_info.Length; i++)
            {
                // Null slots, SCROLL_TYPE_NONE types and min_count below 1 are skipped. Each remaining
                // scroll type gets its own row showing its minimum count.
                if (null == scrollLootPack.loot_info[i] || SCROLL_TYPE.SCROLL_TYPE_NONE == scrollLootPack.loot_info[i].scroll_type ||
                    scrollLootPack.loot_info[i].min_count < 1)
                {
                    continue;
                }
                mChestItemInfoList.Add(new WorldBossChestItemInfo
                {
                    LootScrollType = scrollLootPack.loot_info[i].scroll_type,
                    LootScrollCount = scrollLootPack.loot_info[i].min_count,
                });
            }

        }

        // Rune and essence each add a single flag entry, whatever their packs contain.
        if (0 != dbcWorldBossLoot.loot_rune_pack_id && dbcWorldBossLoot.loot_rune_rate > 0)
        {
            mChestItemInfoList.Add(new WorldBossChestItemInfo
            {
                IsLootRune = true
            });
        }

        if (0 != dbcWorldBossLoot.loot_essence_pack_id && dbcWorldBossLoot.loot_essence_rate > 0)
        {
            mChestItemInfoList.Add(new WorldBossChestItemInfo
            {
                IsLootEssence = true
            });
        }

        // For demon cards, diamonds and gold the count itself must also be positive; for example,
        // 500 gold with a rate of 0 produces no row.
        if (dbcWorldBossLoot.loot_demon_card_count > 0 && dbcWorldBossLoot.loot_demon_card_rate > 0)
        {
            mChestItemInfoList.Add(new WorldBossChestItemInfo
            {
                LootDemonCardCount = dbcWorldBossLoot.loot_demon_card_count
            });
        }

        if (dbcWorldBossLoot.loot_diamond_count > 0 && dbcWorldBossLoot.loot_diamond_rate > 0)
        {
            mChestItemInfoList.Add(new WorldBossChestItemInfo
            {
                LootDiamondCount = dbcWorldBossLoot.loot_diamond_count
            });
        }

        if (dbcWorldBossLoot.loot_gold_count > 0 && dbcWorldBossLoot.loot_gold_rate > 0)
        {
            mChestItemInfoList.Add(new WorldBossChestItemInfo
            {
                LootGoldCount = dbcWorldBossLoot.loot_gold_count
            });
        }
    }

    /// <summary>
    /// One reward row. Each instance sets only one reward field, and the rest keep their C#
    /// defaults.
    /// </summary>
    private class WorldBossChestItemInfo
    {
        public SCROLL_TYPE LootScrollType;
        public int LootScrollCount;
        public bool IsLootRune;
        public bool IsLootEssence;
        public int LootDemonCardCount;
        public int LootDiamondCount;
        public int LootGoldCount;
    }

    private void OnCloseClick()
    {
        // Closes this popup by its own panel id.
        GameUI.Close(DbcPanel.id);
    }
}
