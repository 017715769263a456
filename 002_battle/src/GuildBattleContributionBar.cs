/*
 * Fills one row of the guild battle contribution ranking from a MemberContribution message. Ranks
 * 1 to 3 are drawn as medal and digit sprites, and every other rank as plain text.
 */
using UnityEngine;
using UnityEngine.UI;

using static Data;
using pb;
using common;
using garravex;

public class GuildBattleContributionBar : ScrollCell
{
    public Image RankTop3Mark = null;
    public GameObject RankDigitalContainer = null;
    public Image RankDigital = null;
    public GameObject RankTextContainer = null;
    public Text RankText = null;
    public Text PlayerLevel = null;
    public Text PlayerName = null;
    public Digital GuildPointReward = null;
    public Text ContributionRate = null;

    public void Refresh(int rank, pb.guild.MemberContribution pbContribution)
    {
        // Any rank of 3 or below builds sprite names from the rank, so rank 2 loads arena_rank_2
        // and arena_rank_digital_2.
        if (rank <= 3)
        {
            RankTop3Mark.transform.parent.gameObject.SetActive(true);
            RankDigitalContainer.SetActive(true);
            RankTextContainer.SetActive(false);
            RankTop3Mark.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "arena_rank_" + rank);
            RankDigital.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "arena_rank_digital_" + rank);
            // The digit image is resized to the loaded sprite's own size.
            RankDigital.SetNativeSize();
        }
        else
        {
            RankTop3Mark.transform.parent.gameObject.SetActive(false);
            RankDigitalContainer.SetActive(false);
            RankTextContainer.SetActive(true);
            RankText.text = rank.ToString();
        }
        PlayerName.text = pbContribution.name;
        PlayerLevel.text = "Lv." + pbContribution.level;
        GuildPointReward.Refresh("Prefab/Icon/Common", "card_level_digital", pbContribution.total_reward_guild_point);
        // The contribution rate is cast to long and formatted by Percent, with at most one decimal
        // place.
        ContributionRate.text = common.Logic.Percent((long)pbContribution.contribution_rate, "0.#");
    }
}
