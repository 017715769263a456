/*
 * Scroll cell with two contribution bars; when the first entry is rank 1 the second bar is hidden,
 * otherwise both bars are filled.
 */
using UnityEngine;

public class WorldBossContributionBarContainer : ScrollCell 
{
  public WorldBossContributionBar ContributionBar1;
  public WorldBossContributionBar ContributionBar2;

  public void Refresh(WorldBossContributionInfo contributionInfo1, WorldBossContributionInfo contributionInfo2)
  {
    ContributionBar1.Refresh(contributionInfo1);

    // contributionInfo1 must not be null here, because its Rank is read.
    if (contributionInfo1.Rank == 1)
    {
      ContributionBar2.gameObject.SetActive(false);
    }
    else
    {
      ContributionBar2.gameObject.SetActive(true);
      ContributionBar2.Refresh(contributionInfo2);
    }
  }
}
