/*
 * Displays one battle buff as an icon and a duration number, both updated through Set.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleBuffSlot : MonoBehaviour
{
    public Image BuffIcon;
    public Digital Duration;

    public commdef.BUFF_TYPE Type { get { return mType; } }

    private commdef.BUFF_TYPE mType;

    public void Set(commdef.BUFF_TYPE type, int duration)
    {
        // The sprite reloads only when the type changes, and its name comes from the type's
        // integer value.
        if (type != mType)
        {
            mType = type;
            BuffIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Battle", "battle_buff_icon_" + (int)mType);
        }

        Debugger.LogFormat("Buff类型：{0}，持续回合："+duration, mType);

        Duration.Refresh("Prefab/Icon/Battle", "battle_buff_digital", duration);
    }
}
