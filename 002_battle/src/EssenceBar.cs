/*
 * Fills one scroll row for an essence type. It sets the type's icon and name, then gives each
 * toggle slot one essence level, counting down from the top. Each toggle joins the shared group
 * and is wired to the caller's callback.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class EssenceBar : ScrollCell
{
    public Image EssenceTypeIcon;
    public Text EssenceTypeName;
    public EssenceToggleSlot[] EssenceSlotList;

    public void Refresh(commdef.AWAKEN_MATERIAL type, UIToggleGroup toggleGroup, UnityEngine.Events.UnityAction<bool, object> call, commdef.AWAKEN_MATERIAL selectedType, commdef.ESSENCE_LEVEL selectedLevel)
    {
        var dbcEssence = DbcManager.GetEssenceDesc(type);
        EssenceTypeIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", dbcEssence.icon);
        EssenceTypeName.text = DbcManager.GetGlobalText(dbcEssence.type_name_lang_id);

        var level = commdef.ESSENCE_LEVEL.EL_MAX;
        // The level is decremented before use, so slot 0 gets the level just below EL_MAX. The
        // EL_NONE check runs before the decrement, so the loop stops on the pass after level
        // reaches EL_NONE, or when the slots run out.
        for (var i = 0; i < EssenceSlotList.Length; ++i)
        {
            if (commdef.ESSENCE_LEVEL.EL_NONE == level)
            {
                break;
            }
            --level;
            EssenceSlotList[i].Refresh(type, level);

            // Listeners are cleared first, so setting isOn below cannot fire a callback left from
            // an earlier Refresh of this reused cell. The new callback is attached only
            // afterwards.
            EssenceSlotList[i].SlotToggle.onValueChanged.RemoveAllListeners();
            EssenceSlotList[i].SlotToggle.group = toggleGroup;
            EssenceSlotList[i].SlotToggle.isOn = type == selectedType && level == selectedLevel;
            EssenceSlotList[i].SlotToggle.onValueChanged.AddListener(call);
        }
    }
}
