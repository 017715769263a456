/*
 * In OnStart, removes from the battle's unit list every unit whose id is in the given list and
 * destroys that unit's card object. The process then ends on its first frame.
 */
namespace battle
{
    using System.Collections.Generic;
    using UnityEngine;

    public class SpellProcessUnitRemove : SpellProcess
    {
        private List<int> mUnitIdList;
        protected override void OnEnd()
        {
        }

        protected override void OnFrame()
        {
            this.End();
        }

        protected override void OnStart()
        {
            for (int counter = 0; counter < base.mCaster.Battle.UnitList.Count; counter++)
            {
                Unit item = base.mCaster.Battle.UnitList[counter];
                if (this.mUnitIdList.Contains(item.UnitData.UnitId))
                {
                    base.mCaster.Battle.UnitList.RemoveAt(counter);
                    // Stepping the index back after RemoveAt stops the unit that slid into this
                    // slot from being skipped.
                    counter--;
                    UnityEngine.Object.Destroy(item.Card.gameObject);
                }
            }
        }

        public SpellProcessUnitRemove(Unit caster, List<int> unitIdList) : base(caster)
        {
            this.mUnitIdList = unitIdList;
        }
    }
}
