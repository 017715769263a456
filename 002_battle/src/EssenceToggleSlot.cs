/*
 * Toggle version of the essence slot. It remembers its type and level and looks up how many the
 * player owns before drawing.
 */
using System.Collections.Generic;
using UnityEngine;

public class EssenceToggleSlot : EssenceSlot
{
    public UIToggle SlotToggle;
    private commdef.AWAKEN_MATERIAL mType;
    private commdef.ESSENCE_LEVEL mLevel;

    public commdef.AWAKEN_MATERIAL Type
    {
        get { return mType; }
    }

    public commdef.ESSENCE_LEVEL Level
    {
        get { return mLevel; }
    }

    public void Refresh(commdef.AWAKEN_MATERIAL type, commdef.ESSENCE_LEVEL level)
    {
        mType = type;
        mLevel = level;

        // The toggle carries this slot as its data, so change callbacks can cast it back and read
        // Type and Level.
        SlotToggle.data = this;

        var count = 0;
        Dictionary<commdef.ESSENCE_LEVEL, int> essenceLevel2Count;
        if (Data.PlayerDataMgr.User.AwakenMaterialType2Count.TryGetValue(mType, out essenceLevel2Count))
        {
            // count stays 0 when either the material type or the level is missing from the
            // player's data.
            essenceLevel2Count.TryGetValue(mLevel, out count);
        }
        Refresh(mType, mLevel, count);
    }
}
