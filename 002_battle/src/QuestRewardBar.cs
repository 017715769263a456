/*
 * Shows one reward slot: a numeric count plus an icon. Refresh has two overloads, one for
 * daily-quest rewards and one for achievement rewards. Resource rewards use the resource's icon
 * from the GameResource table in RewardIcon. Achievement scroll rewards use ScrollIcon with the
 * icon from the Summon table. Sprites and digits load from the "Prefab/Icon/Common" path.
 */
using garravex;
using UnityEngine;
using UnityEngine.UI;

public class QuestRewardBar : MonoBehaviour
{
    public Image RewardIcon;
    public Image ScrollIcon;
    /// <summary>
    /// Draws the count with sprite digits rather than a text font.
    /// </summary>
    public Digital RewardCount;

    /// <summary>
    /// Daily-quest rewards have no scroll type, so RewardIcon is always shown and ScrollIcon always
    /// hidden, whatever the reward type.
    /// </summary>
    public void Refresh(DailyQuest.Reward dbcReward)
    {
        RewardIcon.gameObject.SetActive(true);
        ScrollIcon.gameObject.SetActive(false);

        // The count uses the "card_level_digital" digit set from the common icon path.
        RewardCount.Refresh("Prefab/Icon/Common", "card_level_digital", dbcReward.count);

        // Each case maps the quest reward type to the matching resource type and loads that
        // resource's icon. A reward type without a case keeps whatever sprite the slot showed
        // before.
        switch (dbcReward.reward_type)
        {
            case commdef.QUEST_REWARD.QR_GOLD:
                {
                    garravex.GameResource dbcGameResource = DbcManager.GetGameResource(commdef.GAME_RESOURCE_TYPE.GR_GOLD);

                    RewardIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", dbcGameResource.icon);
                    // Resizes the image to the sprite's own pixel size, since the icons may differ
                    // in size.
                    RewardIcon.SetNativeSize();
                }
                break;
            case commdef.QUEST_REWARD.QR_DIAMOND:
                {
                    garravex.GameResource dbcGameResource = DbcManager.GetGameResource(commdef.GAME_RESOURCE_TYPE.GR_DIAMOND);

                    RewardIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", dbcGameResource.icon);
                    RewardIcon.SetNativeSize();
                }
                break;
            case commdef.QUEST_REWARD.QR_ENERGY:
                {
                    garravex.GameResource dbcGameResource = DbcManager.GetGameResource(commdef.GAME_RESOURCE_TYPE.GR_ENERGY);

                    RewardIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", dbcGameResource.icon);
                    RewardIcon.SetNativeSize();
                }
                break;
            case commdef.QUEST_REWARD.QR_TICKET:
                {
                    garravex.GameResource dbcGameResource = DbcManager.GetGameResource(commdef.GAME_RESOURCE_TYPE.GR_TICKET);

                    RewardIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", dbcGameResource.icon);
                    RewardIcon.SetNativeSize();
                }
                break;
            case commdef.QUEST_REWARD.QR_EXP:
                {
                    garravex.GameResource dbcGameResource = DbcManager.GetGameResource(commdef.GAME_RESOURCE_TYPE.GR_EXP);

                    RewardIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", dbcGameResource.icon);
                    RewardIcon.SetNativeSize();
                }
                break;
        }
    }

    /// <summary>
    /// Here visibility is set inside each case, because a scroll reward uses a different image from
    /// the resource rewards.
    /// </summary>
    public void Refresh(Achievement.Reward dbcReward)
    {
        // The count is drawn before the type switch, so it updates even for a type with no case.
        RewardCount.Refresh("Prefab/Icon/Common", "card_level_digital", dbcReward.count);

        switch (dbcReward.reward_type)
        {
            case commdef.ACHIEVEMENT_REWARD.AR_GOLD:
                {
                    RewardIcon.gameObject.SetActive(true);
                    ScrollIcon.gameObject.SetActive(false);

                    garravex.GameResource dbcGameResource = DbcManager.GetGameResource(commdef.GAME_RESOURCE_TYPE.GR_GOLD);

                    RewardIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", dbcGameResource.icon);
                    RewardIcon.SetNativeSize();
                }
                break;
            case commdef.ACHIEVEMENT_REWARD.AR_DIAMOND:
                {
                    RewardIcon.gameObject.SetActive(true);
                    ScrollIcon.gameObject.SetActive(false);

                    garravex.GameResource dbcGameResource = DbcManager.GetGameResource(commdef.GAME_RESOURCE_TYPE.GR_DIAMOND);

                    RewardIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", dbcGameResource.icon);
                    RewardIcon.SetNativeSize();
                }
                break;
            // Scroll rewards use the Summon record selected by the reward's scroll field. Unlike
            // the resource icons, this image is not resized to the sprite's native size.
            case commdef.ACHIEVEMENT_REWARD.AR_SCROLL:
                {
                    RewardIcon.gameObject.SetActive(false);
                    ScrollIcon.gameObject.SetActive(true);

                    garravex.Summon dbcGameScroll = DbcManager.GetSummon(dbcReward.scroll);

                    ScrollIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", dbcGameScroll.icon);
                }
                break;
            case commdef.ACHIEVEMENT_REWARD.AR_EXP:
                {
                    RewardIcon.gameObject.SetActive(true);
                    ScrollIcon.gameObject.SetActive(false);

                    garravex.GameResource dbcGameResource = DbcManager.GetGameResource(commdef.GAME_RESOURCE_TYPE.GR_EXP);

                    RewardIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", dbcGameResource.icon);
                    RewardIcon.SetNativeSize();
                }
                break;
        }
    }
}
