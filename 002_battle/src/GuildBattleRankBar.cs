/*
 * List cell for one guild ranking row. Ranks up to 3 get a sprite-based mark and digit, other
 * ranks show plain text, and the guild name and score follow.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildBattleRankBar : ScrollCell {

  public Image RankTop3Mark;
  public GameObject RankDigitalContainer;
  public Image RankDigital;
  public GameObject RankTextContainer;
  public Text RankText;

  public GuildLevelSlot GuildLevelSlot;

  public Text GuildName;
  public Digital GuildScore;

  public void Refresh(pb.guild.Rank pbRank) {
    // Sprite names are built from the rank; for example, rank 2 loads arena_rank_2 and
    // arena_rank_digital_2. SetNativeSize resizes the digit to its sprite, and a rank of 0 or
    // below also takes this branch.
    if (pbRank.rank <= 3) {
      RankTop3Mark.transform.parent.gameObject.SetActive(true);
      RankDigitalContainer.SetActive(true);
      RankTextContainer.SetActive(false);
      RankTop3Mark.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "arena_rank_" + pbRank.rank);
      RankDigital.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "arena_rank_digital_" + pbRank.rank);
      RankDigital.SetNativeSize();
    } else {
      RankTop3Mark.transform.parent.gameObject.SetActive(false);
      RankDigitalContainer.SetActive(false);
      RankTextContainer.SetActive(true);
      RankText.text = pbRank.rank.ToString();
    }

    GuildName.text = pbRank.guild_name;

    GuildScore.Refresh("Prefab/Icon/Common", "card_level_digital", pbRank.score);
  }

}
