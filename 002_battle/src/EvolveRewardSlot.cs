/*
 * Draws one day of an evolve reward row. Set first hides all six widgets, then turns back on only
 * what this day and this reward type need, so a reused slot never keeps widgets from an earlier
 * reward. The received mark comes from comparing the table day with the current day, and the
 * reward widgets come from reward_type.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class EvolveRewardSlot : MonoBehaviour
{
    public Digital DayDigital;
    public GameObject ReceivedGlitter;  //闪光
    public Image RewardIcon;
    public CardSlot RewardCard;
    public Digital RewardCount;
    public GameObject ReceivedMark;

    public void Set(bool isSignedIn, int day, garravex.EvolveReward.Reward dbcReward)
    {
        DayDigital.gameObject.SetActive(false);
        ReceivedGlitter.SetActive(false);
        RewardIcon.gameObject.SetActive(false);
        RewardCard.gameObject.SetActive(false);
        RewardCount.gameObject.SetActive(false);
        ReceivedMark.SetActive(false);

        // Days before the current one are past, so they only get the received mark. For a current
        // day of 3, table days 1 and 2 take this branch, day 3 takes the next one, and days 4 and
        // up show no mark.
        if (dbcReward.day < day)
        {
            ReceivedMark.SetActive(true);
        }
        else if (dbcReward.day == day)
        {
            ReceivedMark.SetActive(true);
            // Glitter, seal animation and sound appear only while the current day is not yet
            // signed in; once it is signed in the day shows just the static mark.
            if (!isSignedIn)
            {
                ReceivedGlitter.SetActive(true);

                Animator sealArt = ReceivedMark.GetComponent<Animator>();
                if (null != sealArt)
                {
                    // Starts the state on layer 0 at normalized time 0, so the seal plays from its
                    // first frame even if it was already playing.
                    sealArt.Play("seal_mark", 0, 0.0f);
                }
                SeManager.Play(Data.PlayerDataMgr.Config.SeComDailyClear);
            }
        }

        DayDigital.Refresh("Prefab/Icon/Common", "sign_in_digital", dbcReward.day);

        switch (dbcReward.reward_type)
        {
            case commdef.EVOLVE_REWARD.ER_GAME_RESOURCE:
            {
                RewardIcon.gameObject.SetActive(true);
                RewardCount.gameObject.SetActive(true);
                garravex.GameResource dbcGameResource      = DbcManager.GetGameResource(dbcReward.resource_type);
                RewardIcon.sprite               = common.Logic.LoadSprite("Prefab/Icon/Common", dbcGameResource.icon_big);
                RewardCount.Refresh("Prefab/Icon/Common", "card_level_digital", dbcReward.count);
                break;
            }
            case commdef.EVOLVE_REWARD.ER_SCROLL:
            {
                RewardIcon.gameObject.SetActive(true);
                RewardCount.gameObject.SetActive(true);
                garravex.Summon dbcSummon = DbcManager.GetSummon(dbcReward.scroll_type);
                RewardIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", dbcSummon.icon);
                RewardCount.Refresh("Prefab/Icon/Common", "card_level_digital", dbcReward.count);
                break;
            }
            // Rainbow rewards show the configured rainbow card at 3 or 4 stars and leave the count
            // hidden.
            case commdef.EVOLVE_REWARD.ER_RAINBOW3_CARD:
            {
                RewardCard.gameObject.SetActive(true);
                garravex.Config dbcConfig = DbcManager.GetConfig();
                RewardCard.Refresh(dbcConfig.rainbow_card_template_id, 3, true, 0, true);
                break;
            }
            case commdef.EVOLVE_REWARD.ER_RAINBOW4_CARD:
            {
                RewardCard.gameObject.SetActive(true);
                garravex.Config dbcConfig = DbcManager.GetConfig();
                RewardCard.Refresh(dbcConfig.rainbow_card_template_id, 4, true, 0, true);
                break;
            }
            case commdef.EVOLVE_REWARD.ER_DEMON_CARD:
            {
                RewardCard.gameObject.SetActive(true);
                RewardCount.gameObject.SetActive(true);
                garravex.Config dbcConfig = DbcManager.GetConfig();
                RewardCard.Refresh(dbcConfig.demon_card_template_id, 0, true, 0, false);
                RewardCount.Refresh("Prefab/Icon/Common", "card_level_digital", dbcReward.count);
                break;
            }
            // An unknown type is logged and leaves the icon, card and count hidden.
            default:
            {
                Debugger.LogError("进化奖励类型未处理：" + dbcReward.reward_type);
                break;
            }
        }
    }
}
