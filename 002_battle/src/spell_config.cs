/*
 * Per-spell Inspector settings that pair an attack type with a cast effect, a cast sound and a hit
 * effect.
 */
using UnityEngine;
using battle;

public class spell_config : MonoBehaviour
{
    [Tooltip("攻击类型")]
    public AttackType attack_type;

    [Tooltip("施法特效")]
    public GameObject effect_cast;
    [Tooltip("施法音效")]
    public SoundEffect se_cast;

    [Tooltip("命中效果")]
    public GameObject effect_hit;
}
