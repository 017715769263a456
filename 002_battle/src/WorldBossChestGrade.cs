/*
 * Shows one world boss evaluation grade by turning child objects on and off. Refresh first hides
 * every grade object and every S marker, then turns on only what the given grade needs. S ranks
 * are drawn as a number of S markers, and plus or minus grades show the base letter plus a
 * modifier object. A value not handled by the switch leaves everything hidden.
 */
using commdef;
using UnityEngine;

public class WorldBossChestGrade : MonoBehaviour
{
  /// <summary>
  /// S markers; SSS, SS and S turn on the first three, two or one of them.
  /// </summary>
  public GameObject[] GradeS;

  public GameObject GradeA;
  public GameObject GradeAPlus;
  public GameObject GradeAMinus;

  public GameObject GradeB;
  public GameObject GradeBPlus;
  public GameObject GradeBMinus;

  public GameObject GradeC;
  public GameObject GradeD;
  public GameObject GradeF;

  /// <summary>
  /// Turns on the first count entries and turns off the rest, so 0 hides them all and a count above
  /// Length shows them all.
  /// </summary>
  private void GradeSUpdate(int count)
  {
    for (int i = 0; i < GradeS.Length; i++)
    {
      GradeS[i].SetActive(i < count);
    }
  }

  public void Refresh(WORLD_BOSS_EVALUATING evaluating)
  {
    GradeA.SetActive(false);
    GradeAPlus.SetActive(false);
    GradeAMinus.SetActive(false);
    GradeB.SetActive(false);
    GradeBPlus.SetActive(false);
    GradeBMinus.SetActive(false);
    GradeC.SetActive(false);
    GradeD.SetActive(false);
    GradeF.SetActive(false);
    // Resetting everything first keeps a grade from an earlier call from showing alongside the new
    // one.
    GradeSUpdate(0);

    switch (evaluating)
    {
      case WORLD_BOSS_EVALUATING.WBE_SSS:
        GradeSUpdate(3);
        break;
      case WORLD_BOSS_EVALUATING.WBE_SS:
        GradeSUpdate(2);
        break;
      case WORLD_BOSS_EVALUATING.WBE_S:
        GradeSUpdate(1);
        break;
      // Plus and minus grades stack two objects, e.g. A+ shows GradeA and GradeAPlus together.
      case WORLD_BOSS_EVALUATING.WBE_A_PLUS:
        GradeA.SetActive(true);
        GradeAPlus.SetActive(true);
        break;
      case WORLD_BOSS_EVALUATING.WBE_A:
        GradeA.SetActive(true);
        break;
      case WORLD_BOSS_EVALUATING.WBE_A_MINUS:
        GradeA.SetActive(true);
        GradeAMinus.SetActive(true);
        break;
      case WORLD_BOSS_EVALUATING.WBE_B_PLUS:
        GradeB.SetActive(true);
        GradeBPlus.SetActive(true);
        break;
      case WORLD_BOSS_EVALUATING.WBE_B:
        GradeB.SetActive(true);
        break;
      case WORLD_BOSS_EVALUATING.WBE_B_MINUS:
        GradeB.SetActive(true);
        GradeBMinus.SetActive(true);
        break;
      case WORLD_BOSS_EVALUATING.WBE_C:
        GradeC.SetActive(true);
        break;
      case WORLD_BOSS_EVALUATING.WBE_D:
        GradeD.SetActive(true);
        break;
      case WORLD_BOSS_EVALUATING.WBE_F:
        GradeF.SetActive(true);
        break;
    }
  }
}
