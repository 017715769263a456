using UnityEngine;

/// <summary>
/// 列表的单元格，针对的显示对象必须是自定义的对象
/// 在需要滚动列表的预设上面添加ScrollView脚本，
/// 如果是一列多条数据的显示形式，将预设添加ScrollCellGrid脚本，
/// 反之为一列一条数据的显示形式则添加ScrollCellIndex脚本，
/// 分别继承自ScrollCell抽象类
/// </summary>
public abstract class ScrollCell : MonoBehaviour
{
    /// <summary>
    /// Does nothing by default; subclasses override it for per-cell setup.
    /// </summary>
    public virtual void Initialize()
    {
    }
}
