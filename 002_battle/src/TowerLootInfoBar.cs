/*
 * Fills one row of the loot-info list for a single TOWER_LOOT_TYPE. The row shows a stage label,
 * the reward count, and either an icon or a card together with a name. The label comes from UI
 * text templates. The reward comes from the TowerStageLoot entry for that type, looked up through
 * DbcManager. The reward switch mirrors the one TowerStageBar uses for a row's clear reward, but
 * this one also sets LootName.
 */
using UnityEngine;
using UnityEngine.UI;
using garravex;
using commdef;
using System.Collections.Generic;
using common;


public class TowerLootInfoBar : ScrollCell
{
	// 关名
	public Text StageName;
    // 奖励图标
    public Image LootIcon;
    // 奖励卡
    public CardSlot LootCard;
    // 奖励个数
    public Digital LootCount;
    // 奖励名
    public Text LootName;

    public void Refresh(TOWER_LOOT_TYPE lootType)
    {
        // 显示关名
        switch (lootType)
        {
            // The two general tiers use their own templates; the every-five template receives 5 as
            // its format argument.
            case TOWER_LOOT_TYPE.LEVEL_EXCEPT_5_10:
                StageName.text = DbcManager.GetUIText(UIText.text_tower_loot_stage_name_1);
                break;
            case TOWER_LOOT_TYPE.LEVEL_EVERY_5:
                StageName.text = string.Format(DbcManager.GetUIText(UIText.text_tower_loot_stage_name_2), 5);
                break;
            default :
                // Every other type is treated as a multiple-of-ten tier, and its position in this
                // list gives the stage. For example, LEVEL_30 sits at index 2 and formats 10 × 3 =
                // 30. A type missing from the list gets index -1 and formats 0.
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
                int index = typeList.IndexOf(lootType);
                StageName.text = string.Format(DbcManager.GetUIText(UIText.text_tower_loot_stage_name_3), 10 * (index + 1));
                break;
        }

        // 显示数量
        TowerStageLoot stageLoot = DbcManager.GetTowerStageLoot(lootType);
        // The count is drawn before the reward type is examined, so it is set for every type,
        // including those the default branch then hides.
        LootCount.Refresh("Prefab/Icon/Common", "card_level_digital", stageLoot.reward_count);
        switch (stageLoot.reward_type)
        {
            // In each handled case exactly one of LootIcon and LootCard is shown. Resources and
            // scrolls load an icon named by their own table entry; card rewards use the card slot.
            case TOWER_REWARD.TR_GAME_RESOURCE:
                {
                    LootIcon.gameObject.SetActive(true);
                    LootCard.gameObject.SetActive(false);
                    GameResource resourceDBC = DbcManager.GetGameResource(stageLoot.resource_type);
                    LootIcon.sprite = Logic.LoadSprite("Prefab/Icon/Common", resourceDBC.icon);
                    LootName.text = DbcManager.GetGlobalText(resourceDBC.name_lang_id);
                    break;
                }
            case TOWER_REWARD.TR_SCROLL:
                {
                    LootIcon.gameObject.SetActive(true);
                    LootCard.gameObject.SetActive(false);
                    Summon summonDBC = DbcManager.GetSummon(stageLoot.scroll_type);
                    LootIcon.sprite = Logic.LoadSprite("Prefab/Icon/Common", summonDBC.icon);
                    LootName.text = DbcManager.GetGlobalText(summonDBC.name_lang_id);
                    break;
                }
            case TOWER_REWARD.TR_DEMON_CARD:
                {
                    LootIcon.gameObject.SetActive(false);
                    LootCard.gameObject.SetActive(true);
                    // Card rewards take their template id from the global Config entry, not from
                    // the loot entry. The demon card passes 0 as the second Refresh argument, and
                    // the rainbow cards pass 3 or 4.
                    Config configDBC = DbcManager.GetConfig();
                    LootCard.Refresh(configDBC.demon_card_template_id, 0, true, 0, false);
                    Card cardDBC = DbcManager.GetCard(configDBC.demon_card_template_id);
                    LootName.text = DbcManager.GetGlobalText(cardDBC.name_lang_id);
                    break;
                }
            case TOWER_REWARD.TR_RAINBOW3_CARD:
                {
                    LootIcon.gameObject.SetActive(false);
                    LootCard.gameObject.SetActive(true);
                    Config configDBC = DbcManager.GetConfig();
                    LootCard.Refresh(configDBC.rainbow_card_template_id, 3, true, 0, false);
                    Card cardDBC = DbcManager.GetCard(configDBC.rainbow_card_template_id);
                    // The star suffix is a fixed literal appended to the localized name, so it is
                    // not translated.
                    LootName.text = DbcManager.GetGlobalText(cardDBC.name_lang_id) + "3★(MAX)";
                    break;
                }
            case TOWER_REWARD.TR_RAINBOW4_CARD:
                {
                    LootIcon.gameObject.SetActive(false);
                    LootCard.gameObject.SetActive(true);
                    Config configDBC = DbcManager.GetConfig();
                    LootCard.Refresh(configDBC.rainbow_card_template_id, 4, true, 0, false);
                    Card cardDBC = DbcManager.GetCard(configDBC.rainbow_card_template_id);
                    LootName.text = DbcManager.GetGlobalText(cardDBC.name_lang_id) + "4★(MAX)";
                    break;
                }
            default:
                {
                    // An unhandled reward type hides the icon, card and count, logs an error, and
                    // leaves LootName unchanged.
                    LootIcon.gameObject.SetActive(false);
                    LootCard.gameObject.SetActive(false);
                    LootCount.gameObject.SetActive(false);
                    Debugger.LogError("试炼塔掉落类型未处理：" + stageLoot.reward_type);
                    break;
                }
        }
    }
}
