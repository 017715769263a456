/*
 * Shows the level, experience, energy and attributes of the pb.common.Card in the sheet data,
 * redrawing on show and on data change when data is present. The maximum level comes from the
 * card's current star, and the experience needed comes from star and level. Maximum energy comes
 * from the template's born star. Fixed stats show base and bonus separately, while percentage
 * stats show their sum.
 */
using UnityEngine;
using UnityEngine.UI;
using static Data;
using commdef;
using garravex;
using pb.common;

/// <summary>
/// 卡牌信息
/// </summary>
public class TablePlayerCardInfo : PanelTable
{
    public Image ExpBar;
    public Text Exp;
    public Text ExpPercent;

    [Space]
    public Text LevelName;
    public Text CardLevel;
    public Text CardMaxLevel;

    [Space]
    public GameObject EnergyContainer;
    public Text BattleCost;
    public Digital EnergyDigital;

    [Space]
    public CardAttr HpAttr;
    public CardAttr AttackAttr;
    public CardAttr DefenseAttr;
    public CardAttr SpeedAttr;
    [Space]
    public CardAttr CritRateAttr;
    public CardAttr CritDmgAttr;
    public CardAttr ResistanceAttr;
    public CardAttr AccuracyAttr;
    public CardAttr MagicFindAttr;

    protected override void OnStart()
    {
        BattleCost.text = DbcManager.GetUIText(UIText.text_battle_cost);
    }

    protected override void OnTableShow()
    {
        if (null != m_Sheet.data)
        {
            CardUpdate(m_Sheet.data as pb.common.Card);
        }
    }

    protected override void OnTableDataChanged()
    {
        if (null != m_Sheet.data)
        {
            CardUpdate(m_Sheet.data as pb.common.Card);
        }
    }

    private void CardUpdate(pb.common.Card card)
    {
        garravex.CardMaxLevel levelData = DbcManager.GetCardMaxLevel(card.star);
        // At or past the star's level cap the bar is full and the exp text is hidden, so no
        // level-up lookup is made for a capped level.
        if (card.level >= levelData.max_level)
        {
            ExpBar.fillAmount = 1;
            Exp.gameObject.SetActive(false);
            ExpPercent.text = "100%";
        }
        else
        {
            // For example, exp 150 of 600 gives fill 0.25, the text 150/600 and a percent produced
            // by Percent with format 0.#.
            int upExp = DbcManager.GetCardLevelUp(card.star, card.level);
            ExpBar.fillAmount = (float)card.exp / upExp;
            Exp.gameObject.SetActive(true);
            Exp.text = string.Format("{0}/{1}", card.exp, upExp);
            ExpPercent.text = common.Logic.Percent(card.exp, upExp, "0.#");
        }

        LevelName.text = DbcManager.GetUIText(UIText.text_level);
        CardLevel.text = card.level.ToString();
        CardMaxLevel.text = levelData.max_level.ToString();

        // Rainbow and demon cards hide the energy block entirely.
        if (common.Logic.IsRainbowOrDemonCard(card.template_id))
        {
            EnergyContainer.SetActive(false);
        }
        else
        {
            EnergyContainer.SetActive(true);
            garravex.Card cardTempalte = DbcManager.GetCard(card.template_id);
            // Energy uses born_star from the template, not the card's current star.
            int maxEnergy = DbcManager.GetCardEnergy(cardTempalte.born_star);
            EnergyDigital.Refresh("Prefab/Icon/Common", "card_level_digital", maxEnergy);
        }

        // Fixed stats pass base and extra as separate values to the attribute row.
        HpAttr.Refresh(ATTR_TYPE.HP_FIXED, card.base_attr.hp, card.extra_attr.hp);
        AttackAttr.Refresh(ATTR_TYPE.ATTACK_FIXED, card.base_attr.attack, card.extra_attr.attack);
        DefenseAttr.Refresh(ATTR_TYPE.DEFENSE_FIXED, card.base_attr.defense, card.extra_attr.defense);
        SpeedAttr.Refresh(ATTR_TYPE.SPEED_FIXED, card.base_attr.speed, card.extra_attr.speed);
        // Percent stats pass the sum and 0: a base crit rate of 15 plus an extra 10 shows 25.
        CritRateAttr.Refresh(ATTR_TYPE.CRIT_RATE_PERCENT, card.base_attr.crit_rate + card.extra_attr.crit_rate, 0);
        CritDmgAttr.Refresh(ATTR_TYPE.CRIT_DAMAGE_PERCENT, card.base_attr.crit_damage + card.extra_attr.crit_damage, 0);
        ResistanceAttr.Refresh(ATTR_TYPE.RESISTANCE_PERCENT, card.base_attr.resistance + card.extra_attr.resistance, 0);
        AccuracyAttr.Refresh(ATTR_TYPE.ACCURATE_PERCENT, card.base_attr.accuracy + card.extra_attr.accuracy, 0);
        MagicFindAttr.Refresh(ATTR_TYPE.MAGIC_FIND_PERCENT, card.base_attr.magic_find_rate + card.extra_attr.magic_find_rate, 0);
    }
}
