/*
 * Icon for one rune engraved into a card, tinted by its quality. The slot id is kept in the
 * toggle's data, and the getter casts that data back to RUNE_SLOT, so the data must hold one.
 */
using UnityEngine;
using UnityEngine.UI;
using commdef;

/// <summary>
/// 已镶嵌符石插槽
/// 2015年3月10日
/// </summary>
public class EngravedRuneSlot : MonoBehaviour
{
    public Image RuneIcon;
    public UIToggle SlotToggle;

    private RUNE_TYPE mRuneType;

    public RUNE_TYPE RuneType { get { return mRuneType; } }
    public RUNE_SLOT SlotId { get { return (RUNE_SLOT)SlotToggle.data; } set { SlotToggle.data = value; } }

    /// <summary>
    /// 刷新
    /// </summary>
    /// <param name="type"></param>
    /// <param name="quality"></param>
    public void Refresh(RUNE_TYPE type, RUNE_QUALITY quality)
    {
        mRuneType = type;

        // RUNE_NONE hides the slot.
        if (RUNE_TYPE.RUNE_NONE == mRuneType)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
            RuneIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "rune_icon_" + (int)mRuneType);
            RuneIcon.color = common.Logic.GetRuneColor(quality);
        }
    }
}
