/*
 * Shows one daily evolve reward: the day number, and then an icon with a count, a card, or a card
 * with a count, depending on the reward type. Each case turns the three widgets on or off itself,
 * so a reused slot shows nothing left over from its last type. A type with no case hides the whole
 * slot, including the day digit, and is logged.
 */
using pb;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 进化奖励可能发生的奖励栏位
/// </summary>
public class EvolveRewardDisplaySlot : MonoBehaviour
{
	public Digital DayDigital;
	public Image RewardIcon;
	public CardSlot RewardCard;
	public Digital RewardCount;

	public void Refresh(garravex.EvolveReward.Reward dbcReward)
	{
		DayDigital.Refresh("Prefab/Icon/Common", "sign_in_digital", dbcReward.day);
		switch (dbcReward.reward_type)
		{
			// Game resources use the large icon from the resource table and show the count.
			case commdef.EVOLVE_REWARD.ER_GAME_RESOURCE:
				RewardIcon.gameObject.SetActive(true);
				RewardCard.gameObject.SetActive(false);
				RewardCount.gameObject.SetActive(true);
				garravex.GameResource gameResource = DbcManager.GetGameResource(dbcReward.resource_type);
				RewardIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", gameResource.icon_big);
				RewardCount.Refresh("Prefab/Icon/Common", "card_level_digital", dbcReward.count);
				break;
			// Scrolls take their icon from the summon table by scroll type.
			case commdef.EVOLVE_REWARD.ER_SCROLL:
				RewardIcon.gameObject.SetActive(true);
				RewardCard.gameObject.SetActive(false);
				RewardCount.gameObject.SetActive(true);
				garravex.Summon scroll = DbcManager.GetSummon(dbcReward.scroll_type);
				RewardIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", scroll.icon);
				RewardCount.Refresh("Prefab/Icon/Common", "card_level_digital", dbcReward.count);
				break;
			case commdef.EVOLVE_REWARD.ER_RAINBOW3_CARD:
				RewardIcon.gameObject.SetActive(false);
				RewardCard.gameObject.SetActive(true);
				RewardCount.gameObject.SetActive(false);
				garravex.Config rainbowCard = DbcManager.GetConfig();
				// The 3-star and 4-star rainbow rewards use the same configured template and
				// differ only in the star passed, here 3.
				RewardCard.Refresh(rainbowCard.rainbow_card_template_id, 3, true, 0, true);
				break;
			case commdef.EVOLVE_REWARD.ER_RAINBOW4_CARD:
				RewardIcon.gameObject.SetActive(false);
				RewardCard.gameObject.SetActive(true);
				RewardCount.gameObject.SetActive(false);
				garravex.Config schoolRainbowCard = DbcManager.GetConfig();
				RewardCard.Refresh(schoolRainbowCard.rainbow_card_template_id, 4, true, 0, true);
				break;
			case commdef.EVOLVE_REWARD.ER_DEMON_CARD:
				RewardIcon.gameObject.SetActive(false);
				RewardCard.gameObject.SetActive(true);
				RewardCount.gameObject.SetActive(true);
				garravex.Config demonCard = DbcManager.GetConfig();
				// The demon card is drawn with star 0 and its count shown, unlike the rainbow
				// cards, which hide the count.
				RewardCard.Refresh(demonCard.demon_card_template_id, 0, true, 0, false);
				RewardCount.Refresh("Prefab/Icon/Common", "card_level_digital", dbcReward.count);
				break;
			default:
				// An unknown type hides every widget so no stale icon or number stays visible.
				DayDigital.gameObject.SetActive(false);
				RewardIcon.gameObject.SetActive(false);
				RewardCard.gameObject.SetActive(false);
				RewardCount.gameObject.SetActive(false);
				Debugger.LogError("进化奖励类型未处理：" + dbcReward.reward_type);
				break;
		}
	}
}
