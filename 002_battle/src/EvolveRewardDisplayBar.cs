/*
 * Fills one evolve reward row for a category: the name and instruction text come from the reward's
 * language ids, and one slot prefab is made per daily reward entry.
 */
using pb;
using UnityEngine;
using UnityEngine.UI;

public class EvolveRewardDisplayBar : MonoBehaviour
{
	public Text Name;
	public Text Instruction;
	public RectTransform EvolveRewardDisplaySlotParent;
	/// <summary>
	/// 从dbc中获取数据设置界面栏位显示
	/// </summary>
	public void Set(commdef.EVOLVE_CATEGORY category)
	{
		garravex.EvolveReward evolveReward = DbcManager.GetEvolveReward(category);
		Name.text = DbcManager.GetGlobalText(evolveReward.name_lang_id);
		Instruction.text = DbcManager.GetGlobalText(evolveReward.instruction_lang_id);
		Vector3 localScale = Vector3.one;
		Object prefab = ResourceManager.Load("Prefab/City/CardUp", "EvolveRewardDisplaySlot");
		for (int i = 0; i < evolveReward.daily_reward.Length; i++)
		{
			var dbcReward = evolveReward.daily_reward[i];
			// Slots are appended under the parent on every call; nothing already there is removed.
			GameObject slot = Instantiate(prefab) as GameObject;
			slot.transform.SetParent(EvolveRewardDisplaySlotParent);
			// The scale is set to one after reparenting so every slot is drawn at its prefab size
			// under the parent.
			slot.transform.localScale = localScale;
			slot.GetComponent<EvolveRewardDisplaySlot>().Refresh(dbcReward);
		}

	}
}
