/*
 * Static label for one arena level chosen in the inspector through LevelType. At Start it shows
 * that level's name and base glory reward as digit sprites, and it does not update afterwards.
 */
using UnityEngine;
using UnityEngine.UI;
using garravex;
using commdef;

public class GloryGainLevelSlot : MonoBehaviour
{
    public Text LevelName = null;
    public Digital GloryGain = null;
    public ARENA_LEVEL LevelType = ARENA_LEVEL.AL_NONE;

    private void Start()
    {
        ArenaLevel level = DbcManager.GetArenaLevel(LevelType);
        LevelName.text = DbcManager.GetGlobalText(level.name_lang_id);
        GloryGain.Refresh("Prefab/Icon/Common", "card_level_digital", level.base_glory_reward);
    }
}
