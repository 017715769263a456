/*
 * Shows one essence level's icon at native size, with its count drawn from digit sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class EssenceSlot : MonoBehaviour
{
    public Image Icon;
    public Digital Count;

    public void Refresh(commdef.AWAKEN_MATERIAL type, commdef.ESSENCE_LEVEL level, int count)
    {
        var dbcEssence = DbcManager.GetEssenceDesc(type);
        // name_info is indexed by level minus one, so level must be at least 1.
        var nameInfo = dbcEssence.name_info[(int)level - 1];
        Icon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", nameInfo.icon);
        Icon.SetNativeSize();

        Count.Refresh("Prefab/Icon/Common", "card_level_digital", count);
    }
}
