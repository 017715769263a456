/*
 * Fills one row of a damage contribution list with card art, rank, name and the unit's share of
 * total damage as percent text. Refresh picks one of three progress layouts by rank: 1, 2 to 3, or
 * 4 and above. Only the last layout has a fill image, and Update resizes it every frame from the
 * stored fraction and the container's current width. Null info hides the row.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldBossContributionBar : MonoBehaviour
{
  public GameObject Container;
  public Image CardBackground;
  public Image CardIcon;
  public Text Rank;
  public Image CardSchoolIcon;
  public Text CardName;
  public RectTransform Rank1ProgressContainer;
  public Text Rank1ProgressText;
  public RectTransform Rank2And3ProgressContainer;
  public Text Rank2And3ProgressText;
  public RectTransform Rank4OnwardsProgressContainer;
  public Image Rank4OnwardsProgress;
  public Text Rank4OnwardsProgressText;

  Vector2 mSizeDelta;
  /// <summary>
  /// Fraction of total damage for the fill bar, e.g. 250 damage of 1000 gives 0.25.
  /// </summary>
  float mRank4OnwardsProgress;

  private void Update()
  {
    if (Rank4OnwardsProgressContainer.gameObject.activeSelf)
    {
      // Width is read each frame from the container, so 0.25 of a 400-wide container gives a fill
      // 100 wide; the height is kept as is.
      mSizeDelta.x = mRank4OnwardsProgress * Rank4OnwardsProgressContainer.rect.width;
      mSizeDelta.y = Rank4OnwardsProgress.rectTransform.sizeDelta.y;
      Rank4OnwardsProgress.rectTransform.sizeDelta = mSizeDelta;
    }
  }

  public void Refresh(WorldBossContributionInfo contributionInfo)
  {
    if (contributionInfo == null)
    {
      Container.SetActive(false);
    }
    else
    {
      Container.SetActive(true);

      garravex.Card dbcCard = DbcManager.GetCard(contributionInfo.UnitData.TemplateId);
      CardBackground.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "card_icon_bg_" + (int) dbcCard.school);
      CardIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Card", dbcCard.icon);
      Rank.text = contributionInfo.Rank.ToString();
      CardSchoolIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "card_school_icon_" + (int) dbcCard.school);
      CardName.text = DbcManager.GetGlobalText(dbcCard.name_lang_id);
      // The same text goes to all three labels so whichever layout is shown has it; "0.#" keeps at
      // most one decimal.
      Rank4OnwardsProgressText.text = Rank2And3ProgressText.text = Rank1ProgressText.text = common.Logic.Percent(contributionInfo.UnitData.Damage, contributionInfo.TotalDamage, "0.#");
      Rank1ProgressContainer.gameObject.SetActive(false);
      Rank2And3ProgressContainer.gameObject.SetActive(false);
      Rank4OnwardsProgressContainer.gameObject.SetActive(false);
      if (contributionInfo.Rank == 1)
      {
        Rank1ProgressContainer.gameObject.SetActive(true);
      }
      else if (contributionInfo.Rank == 2 || contributionInfo.Rank == 3)
      {
        Rank2And3ProgressContainer.gameObject.SetActive(true);
      }
      else
      {
        Rank4OnwardsProgressContainer.gameObject.SetActive(true);
        // Multiplying by 1.0f makes the division float; with TotalDamage 0 or less the fill is 0.
        mRank4OnwardsProgress = contributionInfo.TotalDamage > 0 ? contributionInfo.UnitData.Damage * 1.0f / contributionInfo.TotalDamage : 0;
      }
    }
  }
}
