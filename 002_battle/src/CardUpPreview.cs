/*
 * Fills the upgrade preview panel in one of two modes. The level-up mode works out how many levels
 * the gained exp buys, then draws the exp bar, the level row and the stats at the new level. The
 * evolution mode shows the next star, the new max level and the stats at level 1 of that star.
 * Each mode switches on its own containers and hides the other mode's, so whichever was called
 * last sets what is visible. Start labels the level and stat rows once; the max-level row is not
 * labelled there.
 */
using static Data;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 卡牌强化预览
/// 显示18主将等级、当前等级、当前进度和强化后进度、生命攻击防御跟随强化经验条变化
/// 进化则显示下一阶段的星级，等级，攻击，防御
/// </summary>
public class CardUpPreview : MonoBehaviour
{
	#region 经验浮游区
	public GameObject ExpBarContainer;
	public Image ExpBar;
	public Text ExpPercent;
    #endregion
	#region 星星浮游区
	public GameObject NextStarContainer;
	public CardStar NextStar;
	#endregion
	#region 属性区
	public CardUpAttr MaxLevelAttr;
	public CardUpAttr LevelAttr;
	public CardUpAttr HpAttr;
	public CardUpAttr AttackAttr;
	public CardUpAttr DefenseAttr;
	#endregion

	void Start()
	{
		LevelAttr.Initialize(DbcManager.GetUIText(garravex.UIText.text_level));
		HpAttr.Initialize(DbcManager.GetAttrName(commdef.ATTR_TYPE.HP_FIXED));
		AttackAttr.Initialize(DbcManager.GetAttrName(commdef.ATTR_TYPE.ATTACK_FIXED));
		DefenseAttr.Initialize(DbcManager.GetAttrName(commdef.ATTR_TYPE.DEFENSE_FIXED));
	}
	/// <summary>
	/// Walks the level-up exp table from the current level, spending exp until the next level costs
	/// more than is left or the max level is reached. Example: level 5 with 30 exp, 100 needed at
	/// level 5, 250 gained: 280 passes, leaving 250-(100-30)=180. Level 6 costs 120, leaving 60,
	/// and level 7 costs 150, so it stops at +2 levels with 60 left.
	/// </summary>
	void GetCardUpLevel(int star, int originalLevel, int originalExp, int expGotten, out int levelIncrease, out int expLeft)
	{
		levelIncrease = 0;
		expLeft = 0;
		int originalUpgradeExpNeed = DbcManager.GetCardLevelUp(star, originalLevel);
		// A table cost of zero or less would make the arithmetic meaningless, so the method logs
		// it and reports no change.
		if (originalUpgradeExpNeed <= 0)
		{
			Debugger.LogErrorFormat("卡牌升级经验为零，星级：{0}，等级：{1}", star, originalLevel);
			return;
		}
		//不够升级
		if (originalExp + expGotten < originalUpgradeExpNeed)
		{
			expLeft = originalExp + expGotten;
			return;
		}
		//刚好升满
		if (originalExp + expGotten == originalUpgradeExpNeed)
		{
			// An exact fill gives exactly one level with nothing left over, without checking
			// further levels.
			levelIncrease = 1;
			return;
		}
		//多余的可以升级
		levelIncrease = 1;
		expLeft = expGotten - (originalUpgradeExpNeed - originalExp);
		garravex.CardMaxLevel maxLevel = DbcManager.GetCardMaxLevel(star);
		// The walk stops below max_level, so the level reached never passes the cap for this star.
		for (int lv = originalLevel + 1; lv < maxLevel.max_level; lv++)
		{
			int upgradeExpNeed = DbcManager.GetCardLevelUp(star, lv);
			if (upgradeExpNeed <= 0)
			{
				Debugger.LogErrorFormat("卡牌升级经验为零，星级：{0}，等级：{1}，最大等级：{2}", star, lv, maxLevel.max_level);
				break;
			}
			if (expLeft >= upgradeExpNeed)
			{
				levelIncrease++;
				expLeft -= upgradeExpNeed;
			}
			else
			{
				break;
			}
		}
	}
	public void CardUpPreviewRefresh(CardInfo cardToUp, int expGotten)
	{
		int levelIcrease;
		int expLeft;
		GetCardUpLevel(cardToUp.Star, cardToUp.Level, cardToUp.Exp, expGotten, out levelIcrease, out expLeft);
		Debugger.LogFormat("强化预览：等级增加：{0}，剩余经验：{1}", levelIcrease, expLeft);
		//强化后的等级
		int totalLevel = cardToUp.Level + levelIcrease;
		garravex.CardMaxLevel card = DbcManager.GetCardMaxLevel(cardToUp.Star);
		//如果不能继续升级，直接满进度条
		if (cardToUp.Level + levelIcrease >= card.max_level)
		{
			ExpBar.fillAmount = 1.0f;
			ExpPercent.text = (levelIcrease * 100) + "%";
		}
		else
		{
			//强化后的等级需要经验
			int totalExpNeed = DbcManager.GetCardLevelUp(cardToUp.Star, totalLevel);
			//可以升级
			if (levelIcrease > 0)
			{
				//满进度条
				ExpBar.fillAmount = 1.0f;
				// After a level-up, gained levels count as whole bars plus the leftover, e.g. +2
				// levels with 60 of 150 passes 360 over 150 to Percent.
				ExpPercent.text = common.Logic.Percent(levelIcrease * totalExpNeed + expLeft, totalExpNeed, "0.#");
			}
			//不能升级
			else
			{
				// Without a level-up, the bar is the share of the current level's cost already
				// held.
				ExpBar.fillAmount = (float)expLeft / totalExpNeed;
				ExpPercent.text = common.Logic.Percent(expLeft, totalExpNeed, "0.#");
			}
		}
		LevelAttr.Set(cardToUp.Level, totalLevel);
		garravex.Card originalCard = DbcManager.GetCard(cardToUp.TemplateId);
		// Awakened cards take their base stats from the awakened data set, other cards from the
		// normal one.
		garravex.Card.Data data = cardToUp.Awakened ? originalCard.awakened_data : originalCard.normal_data;
		garravex.CardLevelAttr levelAttr = DbcManager.GetCardLevelAttr(cardToUp.Star, totalLevel);
		// The new stat is the template base value combined with the rate for the new level by
		// PercentValue; the old value comes from the card's own attributes.
		HpAttr.Set(cardToUp.BaseAttr.Hp, common.Logic.PercentValue(data.hp, levelAttr.hp_fix_rate));
		AttackAttr.Set(cardToUp.BaseAttr.Attack, common.Logic.PercentValue(data.attack, levelAttr.attack_fix_rate));
		DefenseAttr.Set(cardToUp.BaseAttr.Defense, common.Logic.PercentValue(data.defense, levelAttr.defense_fix_rate));
		ExpBarContainer.SetActive(true);
		NextStarContainer.SetActive(false);
		MaxLevelAttr.gameObject.SetActive(false);
	}
	/// <summary>
	/// 进化预览，显示进化后属性
	/// </summary>
	public void EvolutionPreviewRefresh(CardInfo cardToUp)
	{
		NextStar.Refresh(cardToUp.Star + 1, cardToUp.Awakened);
		garravex.CardMaxLevel card = DbcManager.GetCardMaxLevel(cardToUp.Star + 1);
		MaxLevelAttr.Set(cardToUp.Level, card.max_level);
		// Evolution restarts the card at level 1, so the stats come from level 1 of the next star.
		LevelAttr.Set(cardToUp.Level, 1);	//进化后为一级需要额外计算
		garravex.Card oldCard = DbcManager.GetCard(cardToUp.TemplateId);
		garravex.Card.Data data = cardToUp.Awakened ? oldCard.awakened_data : oldCard.normal_data;
		garravex.CardLevelAttr levelAttr = DbcManager.GetCardLevelAttr(cardToUp.Star + 1, 1);
		int hp = common.Logic.PercentValue(data.hp, levelAttr.hp_fix_rate);
		HpAttr.Set(cardToUp.BaseAttr.Hp, hp);
		int attack = common.Logic.PercentValue(data.attack, levelAttr.attack_fix_rate);
		AttackAttr.Set(cardToUp.BaseAttr.Attack, attack);
		int defense = common.Logic.PercentValue(data.defense, levelAttr.defense_fix_rate);
		DefenseAttr.Set(cardToUp.BaseAttr.Defense, defense);
		ExpBarContainer.SetActive(false);
		NextStarContainer.SetActive(true);
		MaxLevelAttr.gameObject.SetActive(true);
	}
}
