/*
 * Draws one day of the monthly sign-in calendar. Refresh compares the slot's day with the player's
 * current sign-in day to choose the received mark and the glitter. On the current day, when the
 * caller passes isSignedIn as false, it plays the stamp animation and a sound. It then draws the
 * day number and picks the reward icon and count text by reward type.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// 签到面板槽
/// </summary>
public class SignInSlot : MonoBehaviour
{
    // 已领取光效-用于点击当天进来，播放签到动画
    public GameObject ReceivedGlitter;

    // 图标
    public Image RewardIcon;

    // 领取数量
    public Text RewardCount;

    // 领取标记
    public GameObject ReceivedMark;

    // 天数
    public Digital DayDigital;

    // 刷新
    public void Refresh(bool isSignedIn, garravex.SignIn signIn)
    {
        // Days before the current sign-in day show only the received mark, and later days show
        // neither mark nor glitter.
        if (signIn.month_day < Data.PlayerDataMgr.User.SignIn.Day)
        {
            ReceivedGlitter.SetActive(false);
            ReceivedMark.SetActive(true);
        }
        else if (signIn.month_day == Data.PlayerDataMgr.User.SignIn.Day)
        {
            // The current day is always marked. The glitter, stamp animation and sound play only
            // when the caller passes isSignedIn as false.
            ReceivedMark.SetActive(true);
            if (isSignedIn)
            {
                ReceivedGlitter.SetActive(false);
            }
            else
            {
                ReceivedGlitter.SetActive(true);
                Animator anim = ReceivedMark.GetComponent<Animator>();
                if (null != anim)
                {
                    // Plays from normalized time 0 on layer 0, so the stamp always starts from its
                    // first frame.
                    anim.Play("seal_mark", 0, 0.0f);
                }
                SeManager.Play(Data.PlayerDataMgr.Config.SeComDailyClear);
            }
        }
        else
        {
            ReceivedGlitter.SetActive(false);
            ReceivedMark.SetActive(false);
        }

        DayDigital.Refresh("Prefab/Icon/Common", "sign_in_digital", signIn.month_day);

        // Gold, diamond and energy share RefreshGameResource and its "+count" text. Scrolls use
        // the summon's icon with an "x" prefix.
        switch (signIn.reward_type)
        {
            case commdef.SIGNIN_REWARD.SR_GOLD:
                {
                    RefreshGameResource(commdef.GAME_RESOURCE_TYPE.GR_GOLD, signIn.reward_count);
                }
                break;
            case commdef.SIGNIN_REWARD.SR_DIAMOND:
                {
                    RefreshGameResource(commdef.GAME_RESOURCE_TYPE.GR_DIAMOND, signIn.reward_count);
                }
                break;
            case commdef.SIGNIN_REWARD.SR_ENERGY:
                {
                    RefreshGameResource(commdef.GAME_RESOURCE_TYPE.GR_ENERGY, signIn.reward_count);
                }
                break;
            case commdef.SIGNIN_REWARD.SR_SCROLL:
                {
                    garravex.Summon summon = DbcManager.GetSummon(signIn.reward_scroll);

                    RewardIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", summon.icon);

                    RewardCount.text = "x" + signIn.reward_count;
                }
                break;
            case commdef.SIGNIN_REWARD.SR_DOUBLE_EXP_HOURS:
                {
                    RewardIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "icon_double_exp");

                    // Whole days are shown as days: 48 hours gives 2 in the day text, while 36
                    // hours stays as 36 in the hour text. Zero hours also takes the day branch.
                    if (0 == signIn.reward_double_exp_hour % 24)
                    {
                        RewardCount.text = string.Format(DbcManager.GetUIText(garravex.UIText.time_some_day), //天
                            signIn.reward_double_exp_hour / 24);
                    }
                    else
                    {
                        RewardCount.text = string.Format(DbcManager.GetUIText(garravex.UIText.time_some_hour), //小时
                            signIn.reward_double_exp_hour);
                    }
                }
                break;
            default:
                {
                    // An unknown type is only logged, so the icon and count keep whatever they
                    // showed before.
                    Debugger.LogError("签到物品类型错误：" + signIn.reward_type);
                }
                break;
        }
    }

    // 刷新游戏资源
    private void RefreshGameResource(commdef.GAME_RESOURCE_TYPE type, int count)
    {
        // The big icon comes from the resource's config entry, and the count is prefixed with "+".
        garravex.GameResource gameResource = DbcManager.GetGameResource(type);

        RewardIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", gameResource.icon_big);

        RewardCount.text = "+" + count;
    }

}
