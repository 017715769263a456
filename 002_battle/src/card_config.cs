/*
 * Per-card Inspector settings: a vertical offset for small-boss avatars, plus the card's charge
 * and death sound effects.
 */
using UnityEngine;

public class card_config : MonoBehaviour {

    /******************卡牌类******************/
    [Tooltip("小Boss卡牌纵向偏移量（正：向上偏移，负：向下偏移）")]
    public int small_boss_avatar_offset_v;

    /******************角色语音类******************/
    [Tooltip("施法冲锋音效")]
    public SoundEffect se_spell_charge;
    [Tooltip("死亡音效")]
    public SoundEffect se_card_die;

}
