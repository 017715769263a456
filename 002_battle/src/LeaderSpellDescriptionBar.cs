/*
 * Shows the leader spell caption and one description, written into either the valid or the invalid
 * text object while the other is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderSpellDescriptionBar : MonoBehaviour
{
    public Text LeaderSpellText;
    public Text LeaderSpellValidDesc;
    public Text LeaderSpellInvalidDesc;

    private void Start()
    {
        LeaderSpellText.text = DbcManager.GetUIText(garravex.UIText.text_leader_spell_colon);
    }

    /// <summary>
    /// After each call only one of the two description texts is visible, and the hidden one keeps
    /// its old text.
    /// </summary>
    public void Refresh(bool isValid, string desc)
    {
        if (isValid)
        {
            LeaderSpellValidDesc.gameObject.SetActive(true);
            LeaderSpellInvalidDesc.gameObject.SetActive(false);
            LeaderSpellValidDesc.text = desc;
        }
        else
        {
            LeaderSpellValidDesc.gameObject.SetActive(false);
            LeaderSpellInvalidDesc.gameObject.SetActive(true);
            LeaderSpellInvalidDesc.text = desc;
        }
    }
}
