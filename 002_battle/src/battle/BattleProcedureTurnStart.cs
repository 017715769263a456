/*
 * Starts a unit's turn. On begin it shows the turn mark of the unit named by CurrentTurnUnitId,
 * moves its card sideways out of its slot at the configured speed scaled by the battle speed
 * multiplier, and plays the turn-start sound. Each update advances the move and calls the battle's
 * next action when it completes; if no unit matches, the next action runs at once. Stop only dumps
 * the gem board when logging is enabled.
 */
using UnityEngine;
using static Data;
using Debug = UnityEngine.Debugger;


namespace battle
{
    public class BattleProcedureTurnStart : BattleProcedure
    {
        private MoveLocation mMove;

        public BattleProcedureTurnStart(Battle battle)
            : base(battle)
        {
        }

        protected override void OnBegin()
        {
            Unit unit = mBattle.GetUnit(BattleDataMgr.CurrentTurnUnitId);
            if (unit == null)
            {
                mBattle.ExecuteNextBattleAction();
                return;
            }
            // 卡牌出位
            unit.Card.SetTurnMarkActive(true);
            mMove = new MoveLocation(unit.Card.transform);
            mMove.LocalFrom = (Vector2)unit.Card.transform.localPosition;
            Vector2 to = Vector2.zero;

            // The target is relative to the slot: with a distance of 40 an ally ends at (40, 0)
            // and an enemy at (-40, 0), the offset TurnEnd later moves back to zero.
            if (unit.IsAlly)
            {
                to.x += BattleDataMgr.Config.CardTurnStartOutDistance;
            }
            else
            {
                to.x -= BattleDataMgr.Config.CardTurnStartOutDistance;
            }
            mMove.LocalTo = to;
            if (BattleDataMgr.Config.CardTurnStartOutSpeed <= 0)
            {
                // A non-positive configured speed falls back to 5 and is logged.
                mMove.Speed = 5;
                Debug.LogError("卡牌出位速度为零");
            }
            else
            {
                mMove.Speed = BattleDataMgr.Config.CardTurnStartOutSpeed;
            }
            mMove.SpeedMultiplier = common.Logic.GetBattleSpeedMultiplier();
            mMove.Start();
            SeManager.Play(BattleDataMgr.Config.SeCardTurnStart);
        }

        protected override void OnStop()
        {
            #region Debug
            if (Debug.logEnabled)
            {
                GemSlot[,] gemArray = mBattle.BattleUI.GemArray;
                int size = mBattle.BattleUI.GemMatrixSize;
                // Builds one text line per row y with a tab-separated column per x, writing n for
                // an empty slot and the mana type's numeric value otherwise.
                string debugRow = string.Format("回合开始, unit id:{0}\n", BattleDataMgr.CurrentTurnUnitId);
                for (int y = 0; y < size; ++y)
                {
                    for (int x = 0; x < size; ++x)
                    {
                        if (null == gemArray[x, y])
                        {
                            debugRow += "\tn";
                        }
                        else
                        {
                            debugRow += "\t" + (int)gemArray[x, y].ManaType;
                        }
                    }
                    debugRow += "\n";
                }
                Debug.Log(debugRow);
            }
            #endregion
        }

        protected override void OnUpdate()
        {
            mMove.FrameProcess();
            if (mMove.IsCompleted)
            {
                mBattle.ExecuteNextBattleAction();
            }
        }
    }
}
