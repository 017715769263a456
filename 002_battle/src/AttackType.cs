/// <summary>
/// How a spell reaches its targets; chooses the spell process in JointAttackManager.
/// </summary>
public enum AttackType
{
    unknow = 0,
    strike,
    strike_enemy_center,
    missile,
    effect_ally,
    effect_enemy,
    effect_enemy_center,
    matrix,
}
