/*
 * Queues bomb and dot flutter elements for one unit, using the bomb frame interval and prefabs
 * from the battle config. The base FlutterHandler waiting list holds them.
 */
namespace battle
{
    public class BombCategoryHandler : FlutterHandler
    {
        public BombCategoryHandler(Unit owner) : base(owner)
        {
            mFlutterInterval = Data.BattleDataMgr.Config.BombFlutterFrameInterval;
        }

        /// <summary>
        /// Each call adds one element to the wait list; nothing is shown at once.
        /// </summary>
        public void Bomb(int damage)
        {
            var fe = new FlutterElementBomb(mOwner, Data.BattleDataMgr.Config.FlutterEffectBomb, damage);
            mWaitList.Add(fe);
        }

        public void Dot(int damage)
        {
            var fe = new FlutterElementDot(mOwner, Data.BattleDataMgr.Config.FlutterEffectDot, damage);
            mWaitList.Add(fe);
        }
    }
}
