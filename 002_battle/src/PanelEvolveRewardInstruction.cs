/*
 * Popup explaining evolve rewards. OnPreStart sets the title and instruction texts. OnStart wires
 * the close button and creates one EvolveRewardDisplayBar per category under the bar parent, from
 * EC_FIRST_5_STAR up to, but not including, EC_MAX, in enum order.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 进阶奖励说明面板
/// </summary>
public class PanelEvolveRewardInstruction : PanelPopupLarge
{
    public Text PanelName;
    public RectTransform EvolveRewardDisplayBarParent;
    public Text ReceiveInstruction1;
    public Text ReceiveInstruction2;
    public Button CloseBtn;

    protected override void OnPreStart()
    {
        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);
        ReceiveInstruction1.text = DbcManager.GetUIText(garravex.UIText.text_evolve_reward_instruction_1);
        ReceiveInstruction2.text = DbcManager.GetUIText(garravex.UIText.text_evolve_reward_instruction_2);
    }

    protected override void OnStart()
    {
        CloseBtn.onClick.AddListener(OnCloseClick);
        BuildEvolveRewardDisplayBar();
    }

    private void BuildEvolveRewardDisplayBar()
    {
        Vector3 scale = Vector3.one;
        Object prefab = ResourceManager.Load("Prefab/City/CardUp", "EvolveRewardDisplayBar");
        for (commdef.EVOLVE_CATEGORY iter = commdef.EVOLVE_CATEGORY.EC_FIRST_5_STAR; iter < commdef.EVOLVE_CATEGORY.EC_MAX; iter++)
        {
            GameObject obj = Instantiate(prefab) as GameObject;
            obj.transform.SetParent(EvolveRewardDisplayBarParent);
            // The local scale is reset to one after SetParent. Unity's SetParent keeps world scale
            // by default, which can change the local scale.
            obj.transform.localScale = scale;
            obj.GetComponent<EvolveRewardDisplayBar>().Set(iter);
        }
    }

    private void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
}
