/*
 * Keeps a single persistent object that tracks whether the left mouse button is held and fills
 * tooltip panels for awakening effects, spells, leader spells, rune prefixes, essences and
 * activities. Initialize creates it; its Awake stores the instance and keeps it across scene
 * loads, and OnDestroy clears it. Each Show method returns doing nothing while there is no
 * instance or no tooltip. Otherwise it activates the tooltip, moves it to the top of its canvas
 * and sets its title and text from config lookups. Slot components call IsPointerDown so that a
 * press dragged onto another slot shows that slot's tip.
 */
using garravex;
using UnityEngine;
using UnityEngine.UI;
using commdef;

public class UITooltip : MonoBehaviour
{
    /// <summary>
    /// Set by Update from mouse button 0 and read through IsPointerDown.
    /// </summary>
    private bool mIsPointerDown = false;
    
    private static UITooltip mInstance;

    private void Awake()
    {
        mInstance = this;
        DontDestroyOnLoad(gameObject);
    }

    private void OnDestroy()
    {
        mInstance = null;
    }

    private void Update()
    {
        if(Input.GetMouseButtonDown(0))
        {
            mIsPointerDown = true;
        }
        else if(Input.GetMouseButtonUp(0))
        {
            mIsPointerDown = false;
        }
    }

    public static void Initialize()
    {
        if(null == mInstance)
        {
            // Awake runs as the object is created and assigns mInstance, so a later call does
            // nothing.
            new GameObject("UITooltip", new System.Type[]{typeof(UITooltip)});
        }
    }

    public static void Destroy()
    {
        if(null != mInstance)
        {
            // The instance field is cleared by OnDestroy, not here.
            Destroy(mInstance.gameObject);
        }
    }

    private static void SetAsLastSibling(Tooltip tooltip)
    {
        // Nearest canvas at or above the tooltip; without one the tooltip stays where it is.
        Canvas canvas = tooltip.gameObject.GetComponentInParent<Canvas>();
        if(null != canvas)
        {
            // Moving it to the canvas root and last among its siblings makes it draw above the
            // canvas's other children.
            tooltip.transform.SetParent(canvas.transform);
            tooltip.transform.SetAsLastSibling();
        }
    }

    public static bool IsPointerDown()
    {
        return null != mInstance && mInstance.mIsPointerDown;
    }

    public static void ShowAwakenTip(int templateId, bool awakened, Tooltip tooltip)
    {
        if(null == mInstance || null == tooltip)
        {
            return;
        }

        tooltip.gameObject.SetActive(true);

        SetAsLastSibling(tooltip);

        string content = null;

        Card conf = DbcManager.GetCard(templateId);

        garravex.AwakenEffectDesc effectDescConf = DbcManager.GetAwakenEffectDesc(conf.normal_data.awaken_effect);
        // Text is chosen by the awakening effect in the normal config; effects not listed leave
        // content null.
        switch (conf.normal_data.awaken_effect)
        {
            case (garravex.AwakenEffect.new_leader_spell):
                {
                    if (conf.awakened_data.leader_spell_id > 0)
                    {
                        LeaderSpell spellConf = DbcManager.GetLeaderSpell(conf.awakened_data.leader_spell_id);
                        // Nests the leader spell description, filled with the percentage at
                        // born_star-1, inside the effect's tip format.
                        content = string.Format(DbcManager.GetGlobalText((GLOBAL_TEXT)effectDescConf.tip_lang_id), string.Format(DbcManager.GetGlobalText((GLOBAL_TEXT)spellConf.desc_lang_id), common.Logic.Percent(spellConf.born_star_param[conf.born_star - 1], "0.#")));
                    }
                    else
                    {
                        // Without an awakened leader spell this only logs an error and leaves
                        // content null.
                        UnityEngine.Debugger.LogError("队长技不存在");
                    }
                }
                break;
            case (garravex.AwakenEffect.new_spell):
                {
                    int newSpellId = common.Logic.GetAwakenNewSpellId(templateId);
                    Spell spellConf = DbcManager.GetSpell(newSpellId);
                    content = string.Format(DbcManager.GetGlobalText((GLOBAL_TEXT)effectDescConf.tip_lang_id), DbcManager.GetGlobalText((GLOBAL_TEXT)spellConf.name_lang_id));
                }
                break;
            case (garravex.AwakenEffect.up_spell):
                {
                    int spellId, spellLevel;
                    // Names the spell that the awakening powers up.
                    common.Logic.GetAwakenPowerupSpellId(templateId, out spellId, out spellLevel);
                    Spell spellConf = DbcManager.GetSpell(spellId);
                    content = string.Format(DbcManager.GetGlobalText((GLOBAL_TEXT)effectDescConf.tip_lang_id), DbcManager.GetGlobalText((GLOBAL_TEXT)spellConf.name_lang_id));
                }
                break;
            case (garravex.AwakenEffect.increase_speed):
                content = string.Format(DbcManager.GetGlobalText((GLOBAL_TEXT)effectDescConf.tip_lang_id), effectDescConf.param);
                break;
            case (garravex.AwakenEffect.increase_accuracy_percent):
            case (garravex.AwakenEffect.increase_resistanse_percent):
            case (garravex.AwakenEffect.increase_crit_rate_percent):
                // The three percentage effects share one branch, formatting param through Percent
                // with the pattern "0.#".
                content = string.Format(DbcManager.GetGlobalText((GLOBAL_TEXT)effectDescConf.tip_lang_id), common.Logic.Percent(effectDescConf.param, "0.#"));
                break;
        }
        
        // The title switches between two UI texts according to awakened.
        string title = (awakened)?(DbcManager.GetUIText(UIText.text_awaken_completed)):(DbcManager.GetUIText(UIText.text_awaken));

        tooltip.Set(title, content);
    }
    
    public static void ShowSpellTip(int spellId, int level, Tooltip tooltip)
    {
        if(null == mInstance || null == tooltip)
        {
            return;
        }

        tooltip.gameObject.SetActive(true);

        SetAsLastSibling(tooltip);

        string name = common.Logic.GetSpellName(spellId);
        string desc = common.Logic.GetSpellDesc(spellId, level);
        
        tooltip.Set(name, desc);
    }
    
    public static void ShowLeaderSpellTip(int spellId, int bornStar, Tooltip tooltip)
    {
        if(null == mInstance || null == tooltip)
        {
            return;
        }

        tooltip.gameObject.SetActive(true);

        SetAsLastSibling(tooltip);

        LeaderSpell conf = DbcManager.GetLeaderSpell(spellId);

        string name = DbcManager.GetUIText(UIText.text_leader_spell);
        // bornStar is a 1-based index into born_star_param, so 1 picks the first value.
        string desc = string.Format(DbcManager.GetGlobalText((GLOBAL_TEXT)conf.desc_lang_id), common.Logic.Percent(conf.born_star_param[bornStar-1], "0.#"));
        
        tooltip.Set(name, desc);
    }
    
    public static void ShowRunePrefixTip(RUNE_PREFIX prefixType, Tooltip tooltip)
    {
        if(null == mInstance || null == tooltip)
        {
            return;
        }

        tooltip.gameObject.SetActive(true);

        SetAsLastSibling(tooltip);

        RunePrefix conf = DbcManager.GetRunePrefix(prefixType);
        tooltip.Set(DbcManager.GetGlobalText((GLOBAL_TEXT)conf.name_lang_id), common.Logic.GetRunePrefixDescWithColon(prefixType));
    }

    public static void ShowEssenceTip(AWAKEN_MATERIAL type, ESSENCE_LEVEL level, Tooltip tooltip)
    {
        if (null == mInstance || null == tooltip)
        {
            return;
        }
        
        tooltip.gameObject.SetActive(true);
        
        SetAsLastSibling(tooltip);
        
        EssenceDesc conf = DbcManager.GetEssenceDesc(type);
        // The essence level is a 1-based index into name_info.
        EssenceDesc.NameInfo nameInfo = conf.name_info[(int)level - 1];
        // The description is the loot place label followed directly by the loot direction text.
        string desc = DbcManager.GetUIText(UIText.text_loot_place) + DbcManager.GetGlobalText((GLOBAL_TEXT)conf.loot_direction_lang_id);
        tooltip.Set(DbcManager.GetGlobalText((GLOBAL_TEXT)nameInfo.name_lang_id), desc);
    }

    public static void ShowActivityTip(GAME_ACTIVITY_TYPE activityType, Tooltip tooltip)
    {
        if (null == mInstance || null == tooltip)
        {
            return;
        }

        tooltip.gameObject.SetActive(true);

        SetAsLastSibling(tooltip);

        GameActivityType conf = DbcManager.GetGameActivityType(activityType);

        tooltip.Set(DbcManager.GetGlobalText((GLOBAL_TEXT)conf.name_lang_id), DbcManager.GetGlobalText((GLOBAL_TEXT)conf.tip_lang_id));
    }
}
