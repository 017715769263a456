/*
 * Shows what awakening a card template gives. Set looks up the card and its awaken effect
 * description, then turns on only the spell slots that effect needs and fills the instruction
 * text. Spell effects fill the tooltip slots with spell ids, and stat effects put the effect's
 * param into the localized description. Start gives the one shared Tooltip to all three slots, so
 * every slot shows spell details in the same place.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 觉醒描述
/// 2015年3月13日
/// </summary>
public class AwakenInstruction : MonoBehaviour
{
    public Tooltip SpellTooltip;
    public TooltipLeaderSpellSlot NewLeaderSpellSlot;
    public TooltipTinySpellSlot NewSpellSlot;
    public Image PowerupArrow;
    public TooltipTinySpellSlot PowerupSpellSlot;
    public Text Instruction;

    void Start()
    {
        NewLeaderSpellSlot.SpellTooltip = SpellTooltip;
        NewSpellSlot.SpellTooltip = SpellTooltip;
        PowerupSpellSlot.SpellTooltip = SpellTooltip;
    }

    /// <summary>
    /// 刷新
    /// </summary>
    /// <param name="templateId"></param>
    public void Set(int templateId)
    {
        garravex.Card dbcCard = DbcManager.GetCard(templateId);
        garravex.AwakenEffectDesc dbcAwakenEffect = DbcManager.GetAwakenEffectDesc(
            dbcCard.normal_data.awaken_effect);

        // Effects not listed here match no case, so slot visibility and the Instruction text stay
        // as the previous call left them.
        switch (dbcCard.normal_data.awaken_effect)
        {
            case garravex.AwakenEffect.new_leader_spell:
                {
                    NewLeaderSpellSlot.gameObject.SetActive(true);
                    PowerupArrow.gameObject.SetActive(false);
                    NewSpellSlot.gameObject.SetActive(false);
                    PowerupSpellSlot.gameObject.SetActive(false);

                    // The leader spell slot also takes the card's born star, cast to int, next to
                    // the awakened leader spell id.
                    NewLeaderSpellSlot.Refresh(dbcCard.awakened_data.leader_spell_id,
                        (int)dbcCard.born_star);
                    Instruction.text = DbcManager.GetGlobalText(dbcAwakenEffect.desc_lang_id);
                    break;
                }
            case garravex.AwakenEffect.new_spell:
                {
                    NewLeaderSpellSlot.gameObject.SetActive(false);
                    PowerupArrow.gameObject.SetActive(false);
                    NewSpellSlot.gameObject.SetActive(true);
                    PowerupSpellSlot.gameObject.SetActive(false);

                    int spellId = common.Logic.GetAwakenNewSpellId(templateId);
                    NewSpellSlot.Refresh(spellId);
                    Instruction.text = DbcManager.GetGlobalText(dbcAwakenEffect.desc_lang_id);
                    break;
                }
            // Shows the new spell and the powered-up spell side by side with the arrow between
            // them. Both ids come from one call through out parameters.
            case garravex.AwakenEffect.up_spell:
                {
                    NewLeaderSpellSlot.gameObject.SetActive(false);
                    PowerupArrow.gameObject.SetActive(true);
                    NewSpellSlot.gameObject.SetActive(true);
                    PowerupSpellSlot.gameObject.SetActive(true);

                    int newSpellId, powerupSpellId;
                    common.Logic.GetAwakenPowerupSpellId(templateId, out newSpellId, out powerupSpellId);
                    NewSpellSlot.Refresh(newSpellId);
                    PowerupSpellSlot.Refresh(powerupSpellId);
                    Instruction.text = DbcManager.GetGlobalText(dbcAwakenEffect.desc_lang_id);
                    break;
                }
            case garravex.AwakenEffect.increase_speed:
                {
                    NewLeaderSpellSlot.gameObject.SetActive(false);
                    PowerupArrow.gameObject.SetActive(false);
                    NewSpellSlot.gameObject.SetActive(false);
                    PowerupSpellSlot.gameObject.SetActive(false);

                    // The speed bonus goes into the description as the raw param value, not
                    // through Percent as the stat effects below do.
                    Instruction.text = string.Format(DbcManager.GetGlobalText(dbcAwakenEffect.desc_lang_id),
                        dbcAwakenEffect.param);
                    break;
                }
            // These three effects share one display. Param is passed to Percent with the "0.#"
            // format, and the result fills the description's placeholder.
            case garravex.AwakenEffect.increase_accuracy_percent:
            case garravex.AwakenEffect.increase_resistanse_percent:
            case garravex.AwakenEffect.increase_crit_rate_percent:
                {
                    NewLeaderSpellSlot.gameObject.SetActive(false);
                    PowerupArrow.gameObject.SetActive(false);
                    NewSpellSlot.gameObject.SetActive(false);
                    PowerupSpellSlot.gameObject.SetActive(false);

                    Instruction.text = string.Format(DbcManager.GetGlobalText(dbcAwakenEffect.desc_lang_id),
                        common.Logic.Percent(dbcAwakenEffect.param, "0.#"));
                    break;
                }
        }
    }
}
