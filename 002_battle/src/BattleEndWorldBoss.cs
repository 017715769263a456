/*
 * Shows world boss battle statistics and chest effects. Start fills the labels and computes the
 * card count, average level and total damage over every allied unit in all stages. It then sets
 * the damage counter, which the owner runs through Begin, IsStop and Stop. The chest methods only
 * toggle effect objects, and the contribution button opens its panel.
 */
using garravex;
using static Data;
using pb.battle;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BattleEndWorldBoss : MonoBehaviour
{
	public Text TotalCardCountText;
	public Text AverageLevelText;
	public Text TotalBattlePowerText;
	public Text AttributeAdditionText;

	public Text TotalCardCount;
	public Text AverageLevel;
	public Text TotalBattlePower;
	public Text AttributeAddition;

	public ValueJump Damage;


	public GameObject ChestContainer;
	public GameObject ChestShowEffect;
	public GameObject ChestOpenEffect;
	public GameObject ChestKeepEffect;

	public Button ContributionBtn;
	public Text ContributionBtnName;

	void Start()
	{
		TotalCardCountText.text = DbcManager.GetUIText (UIText.text_total_joined_card);
		AverageLevelText.text = DbcManager.GetUIText (UIText.text_average_level);
		TotalBattlePowerText.text = DbcManager.GetUIText (UIText.text_total_battle_power);
		AttributeAdditionText.text = DbcManager.GetUIText (UIText.text_attribute_addition);
		ContributionBtnName.text = DbcManager.GetUIText (UIText.text_contribution);
		ContributionBtn.onClick.AddListener (OnContributionClick);

        int cardCount, totalLevel, damage;
		GetWorldBattleInfo (out cardCount, out totalLevel, out damage);
		TotalCardCount.text = cardCount.ToString();
		// The average keeps at most one decimal: 3 cards totalling 100 levels show "33.3". With
		// zero cards, the float division gives NaN.
		AverageLevel.text = ((float)totalLevel/(float)cardCount).ToString("0.#");

		// The damage counter reuses the arena jump frame count from the config.
		int jumpFrame = BattleDataMgr.Config.ArenaScoreJumpFrame;
		Damage.Set(0, damage, jumpFrame);
	}

    /// <summary>
    /// Every ally counts here, aid units included, and both level and damage are summed over all
    /// stages.
    /// </summary>
    private void GetWorldBattleInfo(out int totalCount, out int totalLevel, out int damage)
    {
		totalCount = 0;
		totalLevel = 0;
		damage = 0;

		for (int i = 0; i < BattleDataMgr.Data.StageUnitDataList.Count; i++)
		{
			List<UnitData> list = BattleDataMgr.Data.StageUnitDataList[i];
			for (int j = 0; j < list.Count; j++)
			{
				if (!list[j].IsAlly)
					continue;

				++totalCount;
				totalLevel += list[j].Level;
				damage += list[j].Damage;
            }
		}
    }

    /// <summary>
    /// The show effect turns off at the end of the frame, after the open effect has been turned on.
    /// </summary>
    private IEnumerator HideShowEffect()
    {
        yield return new WaitForEndOfFrame();
        ChestShowEffect.SetActive(false);
    }

	public void ShowChest()
	{
		ChestContainer.SetActive (true);
		ChestShowEffect.SetActive (true);
		ChestOpenEffect.SetActive (false);
		ChestKeepEffect.SetActive (false);
	}

	public void OpenChest()
    {
        ChestOpenEffect.SetActive(true);
        StartCoroutine(HideShowEffect());
    }

    /// <summary>
    /// Only turns the keep effect on; it leaves the show and open effects as they are.
    /// </summary>
    public void KeepChest()
    {
        ChestKeepEffect.SetActive(true);
    }

    public bool IsStop()
    {
        // Only the damage counter decides when this panel is done.
        return Damage.IsStop;
    }

    public void Stop()
    {
        Damage.Stop();
    }

    void OnContributionClick()
	{
		GameUI.Open(PanelId.battle_world_boss_contribution);
	}

    public void Begin()
    {
        Damage.IsActive = true;        
    }
}
