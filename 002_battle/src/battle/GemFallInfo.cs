using UnityEngine;

namespace battle
{
    /// <summary>
    /// 下落寶石資訊
    /// </summary>
    public class GemFallInfo
    {
        /// <summary>
        /// Target local position under the gem's parent; it is not a world position.
        /// </summary>
        public GemSlot Gem; // 宝石
        public Vector2 LocalTo; // 目标位置
    }
}
