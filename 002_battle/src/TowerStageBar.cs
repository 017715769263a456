/*
 * Draws one row of the tower list: up to one group of stage slots, the clear reward for the group,
 * and a background chosen by difficulty. PanelTower passes each row a slice of up to ten
 * TowerBattle entries. The first entry's stage number picks which TowerStageLoot entry supplies
 * the reward. Initialize must run before Refresh, because each TowerStageSlot only shows a button
 * after registering its buttons there.
 */
using System.Collections.Generic;
using garravex;
using commdef;
using UnityEngine;
using common;
using UnityEngine.UI;

public class TowerStageBar : ScrollCell
{
    public Image BackgroundLeft;
    public Image BackgroundRight;
	// 通关奖励容器
	public RectTransform ClearRewardContainer;
	// 通关奖励文字
	public Text ClearRewardText;
	// 通关奖励图标
	public Image ClearRewardIcon;
	// 通关奖励卡
	public CardSlot ClearRewardCard;
	// 通关奖励个数
	public Digital ClearRewardCount;
    // 试炼关控件
    public TowerStageSlot[] StageSlotList;

	/// <summary>
	/// 关卡获得当前语言
	/// </summary>
	void Start()
	{
		// After the localized label is set, the container is sized to twice the text's preferred
		// width; a preferred width of 80 gives a width of 160.
		ClearRewardText.text = DbcManager.GetUIText(UIText.text_tower_clear_reward);
		{
			Vector2 sizeDelta = ClearRewardContainer.sizeDelta;
			sizeDelta.x = ClearRewardText.preferredWidth * 2.0f;
			ClearRewardContainer.sizeDelta = sizeDelta;
		}
	}

    /// <summary>
    /// 初始化
    /// </summary>
    public override void Initialize()
    {
        // Each slot registers its button listeners and fills its button list here.
        for (int i = 0; i < StageSlotList.Length; ++i)
        {
            StageSlotList[i].Initialize();
        }
    }

    /// <summary>
    /// 刷新
    /// </summary>
    public void Refresh(List<TowerBattle> dbcTowerbattleList)
    {
        // Slots are filled in pairs with entries, up to the shorter of the entry list and the slot
        // array.
        for (int i = 0; i < dbcTowerbattleList.Count && i < StageSlotList.Length; ++i)
        {
            StageSlotList[i].Refresh(dbcTowerbattleList[i]);
        }

        // 通关奖励
        TOWER_LOOT_TYPE LootType;
        // The list must hold at least one entry, because only the first entry's stage and
        // difficulty decide the reward and the background.
        TowerBattle dbcTowerbattle = dbcTowerbattleList[0];
		// The multiple-of-ten test comes first, so stage 10 gives LEVEL_10 rather than
		// LEVEL_EVERY_5. Stage 30 gives index 30 / 10 - 1 = 2, which is LEVEL_30. Stage 25 gives
		// LEVEL_EVERY_5, and stage 7 gives LEVEL_EXCEPT_5_10.
		if (0 == dbcTowerbattle.stage % 10)
        {
            List<TOWER_LOOT_TYPE> typeList = new List<TOWER_LOOT_TYPE>()
            {
                TOWER_LOOT_TYPE.LEVEL_10,
                TOWER_LOOT_TYPE.LEVEL_20,
                TOWER_LOOT_TYPE.LEVEL_30,
                TOWER_LOOT_TYPE.LEVEL_40,
                TOWER_LOOT_TYPE.LEVEL_50,
                TOWER_LOOT_TYPE.LEVEL_60,
                TOWER_LOOT_TYPE.LEVEL_70,
                TOWER_LOOT_TYPE.LEVEL_80,
                TOWER_LOOT_TYPE.LEVEL_90,
                TOWER_LOOT_TYPE.LEVEL_100
            };
            LootType = typeList[dbcTowerbattle.stage / 10 - 1];
        }
        else if (0 == dbcTowerbattle.stage % 5)
        {
            LootType = TOWER_LOOT_TYPE.LEVEL_EVERY_5;
        }
        else
        {
            LootType = TOWER_LOOT_TYPE.LEVEL_EXCEPT_5_10;
        }
        TowerStageLoot stageLoot = DbcManager.GetTowerStageLoot(LootType);

        // No reward name is shown here; only the count and the icon or card are updated.
        ClearRewardCount.Refresh("Prefab/Icon/Common", "card_level_digital", stageLoot.reward_count);
		switch (stageLoot.reward_type)
		{
		    case TOWER_REWARD.TR_GAME_RESOURCE:
		        {
                    ClearRewardIcon.gameObject.SetActive(true);
                    ClearRewardCard.gameObject.SetActive(false);
                    GameResource resourceDBC = DbcManager.GetGameResource(stageLoot.resource_type);
                    ClearRewardIcon.sprite = Logic.LoadSprite("Prefab/Icon/Common", resourceDBC.icon);
		            break;
		        }
            case TOWER_REWARD.TR_SCROLL:
                {
                    ClearRewardIcon.gameObject.SetActive(true);
                    ClearRewardCard.gameObject.SetActive(false);
                    Summon summonDBC = DbcManager.GetSummon(stageLoot.scroll_type);
                    ClearRewardIcon.sprite = Logic.LoadSprite("Prefab/Icon/Common", summonDBC.icon);
                    break;
                }
            case TOWER_REWARD.TR_DEMON_CARD:
                {
                    ClearRewardIcon.gameObject.SetActive(false);
                    ClearRewardCard.gameObject.SetActive(true);
                    // Card rewards use template ids from the global Config entry; the rainbow
                    // cards pass 3 or 4 as the second Refresh argument, matching the reward type.
                    Config configDBC = DbcManager.GetConfig();
                    ClearRewardCard.Refresh(configDBC.demon_card_template_id, 0, true, 0, false);
                    break;
                }
            case TOWER_REWARD.TR_RAINBOW3_CARD:
                {
                    ClearRewardIcon.gameObject.SetActive(false);
                    ClearRewardCard.gameObject.SetActive(true);
                    Config configDBC = DbcManager.GetConfig();
                    ClearRewardCard.Refresh(configDBC.rainbow_card_template_id, 3, true, 0, false);
                    break;
                }
            case TOWER_REWARD.TR_RAINBOW4_CARD:
                {
                    ClearRewardIcon.gameObject.SetActive(false);
                    ClearRewardCard.gameObject.SetActive(true);
                    Config configDBC = DbcManager.GetConfig();
                    ClearRewardCard.Refresh(configDBC.rainbow_card_template_id, 4, true, 0, false);
                    break;
                }
            default:
                {
                    // An unhandled reward type hides the icon, card and count and logs an error.
                    ClearRewardIcon.gameObject.SetActive(false);
                    ClearRewardCard.gameObject.SetActive(false);
                    ClearRewardCount.gameObject.SetActive(false);
                    Debugger.LogError("试炼塔掉落类型未处理：" + stageLoot.reward_type);
                    break;
                }
        }

	    // Any difficulty other than TD_NORMAL gets the hard background, and both halves share one
	    // sprite.
	    string bgName = dbcTowerbattle.difficulty == TOWER_DIFFICULTY.TD_NORMAL ? "tower_normal_stage_bg" : "tower_hard_stage_bg";
		Sprite bgSprite = Logic.LoadSprite("Prefab/Image", bgName);
		BackgroundLeft.sprite = BackgroundRight.sprite = bgSprite;
	}
}
