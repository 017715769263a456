using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 已激活符石套装插槽
/// 2015年6月24日
/// </summary>
public class ActivatedRuneSetSlot : MonoBehaviour 
{
    public Image SetIcon;
    public Text SetName;

    private commdef.RUNE_TYPE mRuneType;

    public commdef.RUNE_TYPE RuneType { get { return mRuneType; } }

    /// <summary>
    /// 刷新插槽
    /// </summary>
    /// <param name="type"></param>
    public void Refresh(commdef.RUNE_TYPE type)
    {
        // The type is stored even for RUNE_NONE, so RuneType reads RUNE_NONE while the slot is hidden.
        mRuneType = type;

        if (commdef.RUNE_TYPE.RUNE_NONE == mRuneType)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);

            garravex.Rune dbcRune = DbcManager.GetRune(type);
            // The sprite name is "rune_icon_" followed by the numeric type value.
            SetIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "rune_icon_" + (int)type);
            SetName.text = DbcManager.GetGlobalText(dbcRune.name_lang_id);
        }
    }
}
