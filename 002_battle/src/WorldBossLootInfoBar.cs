/*
 * One row of the loot info popup. Refresh stores the chest grade and fills the name, required
 * damage and icon from that grade's loot row. Clicking the row opens the chest contents popup for
 * the stored grade.
 */
using commdef;
using common;
using garravex;
using UnityEngine;
using UnityEngine.UI;

// 世界Boss战利品信息显示界面中的行
public class WorldBossLootInfoBar : ScrollCell
{
    public Text LootName;
    public Text Damage;
    public Image LootIcon;
    public Button BarBtn;

    private WORLD_BOSS_EVALUATING mChestGrade;

    private void Start()
    {
        BarBtn.onClick.AddListener(OnBarClick);
    }

    public void Refresh(WORLD_BOSS_EVALUATING chestGrade)
    {
        mChestGrade = chestGrade;
        WorldBossLoot worldBossLoot = DbcManager.GetWorldBossLoot(mChestGrade);
        LootName.text = string.Format(DbcManager.GetUIText(UIText.text_xxx_chest), worldBossLoot.name);
        // The N0 format adds group separators and no decimals; for example, 1234567 becomes
        // 1,234,567 in an English culture.
        Damage.text = worldBossLoot.damage_need.ToString("N0");
        LootIcon.sprite = Logic.LoadSprite("Prefab/Icon/Common", worldBossLoot.icon);
    }

    private void OnBarClick()
    {
        // Clicks are ignored while the grade is WBE_NONE.
        if (WORLD_BOSS_EVALUATING.WBE_NONE != mChestGrade)
        {
            GameUI.Open(PanelId.world_boss_chest_item, mChestGrade);
        }
    }
}
