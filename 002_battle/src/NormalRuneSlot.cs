/*
 * Shows one rune: its star count, a power-up level number when above zero, and a rune stone object
 * whose prefab depends on the slot. The stone is kept and refreshed while the slot id stays the
 * same. A different slot destroys it and loads the prefab for the new slot.
 */
using UnityEngine;
using garravex;

public class NormalRuneSlot : MonoBehaviour
{
    public RectTransform RuneSlotParent;
    public RuneStar Star;
    public Digital PowerupLevel;

    RuneStone mRuneSone = null;

    public void Refresh(commdef.RUNE_SLOT slotId, commdef.RUNE_TYPE type, commdef.RUNE_QUALITY quality, int star, int level)
    {
        Star.Refresh(star);

        // A level of zero or below hides the level digits.
        if (level > 0)
        {
            PowerupLevel.Refresh("Prefab/Icon/Common", "card_level_digital", level);
            PowerupLevel.gameObject.SetActive(true);
        }
        else
        {
            PowerupLevel.gameObject.SetActive(false);
        }

        if (null != mRuneSone)
        {
            if (slotId == mRuneSone.SlotId)
            {
                mRuneSone.Refresh(type, quality);
            }
            else
            {
                Destroy(mRuneSone.gameObject);
                mRuneSone = null;
            }
        }

        if (null == mRuneSone)
        {
            // The prefab name ends in the slot enum's numeric value, so each slot has its own
            // prefab.
            Object asset = ResourceManager.Load("Prefab/City/Rune", "RuneStone" + (int)slotId);
            GameObject instance = Instantiate(asset) as GameObject;
            instance.transform.SetParent(RuneSlotParent);
            instance.transform.localScale = Vector3.one;
            instance.transform.localPosition = Vector2.zero;

            mRuneSone = instance.GetComponent<RuneStone>();
            mRuneSone.Set(slotId, type, quality);
        }
    }
}
