/*
 * Shows one rune set as an icon chosen by the rune type's number, plus the set's localized name
 * from the rune table.
 */
using UnityEngine;
using UnityEngine.UI;

public class DungeonLootRuneSetSlot : MonoBehaviour
{
    public Image SetIcon;

    public Text SetName;

    public void Set(commdef.RUNE_TYPE type)
    {
        SetIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "rune_icon_" + (int)type);

        garravex.Rune dbcRune = DbcManager.GetRune(type);

        SetName.text = DbcManager.GetGlobalText(dbcRune.name_lang_id);
    }
}
