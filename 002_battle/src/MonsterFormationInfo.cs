/// <summary>
/// 怪物阵型
/// </summary>
public class MonsterFormationInfo
{
    /// <summary>
    /// 位置编号
    /// </summary>
    public int NumberInPack;
    /// <summary>
    /// 怪物ID
    /// </summary>
    public int TemplateId;
    /// <summary>
    /// 星级
    /// </summary>
    public int Star;
    /// <summary>
    /// 是否觉醒
    /// </summary>
    public bool Awakened;
    /// <summary>
    /// 怪物等级
    /// </summary>
    public int Level;
}
