/*
 * Runs the battle's waiting phase, in which the player swaps gems by dragging or by two clicks
 * while a swap hint flashes on a timer. On entry and on every update, a given-up stage or
 * auto-fight mode hands control on at once. Otherwise the board and the living units' cards get
 * their callbacks, and BuildRemindMatchGroup scans the grid for swaps that line up three gems of
 * one mana type, keeping the largest group in mRemindGroup for StartMatchRemind to animate. Cells
 * are addressed both as gemArray[x, y] and as a flat position x + y * size, with -1 meaning no gem
 * is selected. A neighbouring swap that CanMove approves goes to BattleProcedureMoveGem. A refused
 * swap goes to BattleProcedureCannotMoveGem1, which slides the two gems into each other's places
 * and then hands the same pair to BattleProcedureCannotMoveGem2.
 */
using System.Collections.Generic;
using UnityEngine;

namespace battle
{
    public class BattleProcedureBattleWait : BattleProcedure // 待机战斗状态(消除配对状态)
    {
        /// <summary>
        /// Flat position (x + y * GemMatrixSize) of the gem picked by the first click, or -1 while
        /// none is picked. StartMatchRemind leaves that gem out so its select animation keeps
        /// playing, and OnStop returns it to idle.
        /// </summary>
        private int mSelectedGemPosition;

        // 提醒循环次数
        private int mRemindLoopTimes;

        // 提醒持续时间
        private float mRemindDuration;

        // 提醒周期倒数
        private float mNextRemindTime;

        // 坐标关联配对组
        private Dictionary<int, List<int>> mCoord2MatchGroup = new Dictionary<int, List<int>>();

        // 配对提醒组
        private List<GemSlot> mRemindGroup = new List<GemSlot>();

        public BattleProcedureBattleWait(Battle battle) : base(battle)
        {
        }


        /// <summary>
        /// Chooses one of three branches once on entry. Only the last branch, manual play, hooks up
        /// input, resets the selection and builds the hint, so the give-up and auto branches leave
        /// the board and cards without this state's callbacks.
        /// </summary>
        protected override void OnBegin() //进入状态时执行该函数
        {
            // The given-up check comes before the auto check, so a stage given up while auto fight
            // is on still goes through ExecuteNextBattleAction.
            if (Data.BattleDataMgr.GiveUpStageIndex == Data.BattleDataMgr.CurrentStageIndex)
            {
                // 很简单，就是让它下一个状态就是结束战斗
                mBattle.ExecuteNextBattleAction();
            }
            else if (Data.BattleDataMgr.IsAutoFight)
            {
                // The auto-battle procedure replaces this one before any callback is bound here.
                mBattle.SwitchProcedure(new BattleProcedureAutoBattle(mBattle));
            }
            else
            {
                // Drag input is turned on and routed to OnGemDrag, which receives the flat
                // positions of the gem where the drag started and the gem where it ended.
                mBattle.BattleUI.GemDragger.enabled = true;
                mBattle.BattleUI.GemDragger.DragCallback = OnGemDrag;

                // Dead units keep whatever click callback they already had, so only living cards
                // reach OnCardSlotClick from this state.
                for (var i = 0; i < mBattle.UnitList.Count; ++i)
                {
                    var unit = mBattle.UnitList[i];

                    if (!unit.IsDead)
                        unit.Card.ClickCall = OnCardSlotClick;
                }

                // 宝石设定可点击
                var gemArray = mBattle.BattleUI.GemArray;
                var gemMatrixSize = mBattle.BattleUI.GemMatrixSize;

                // Visits every cell of the square board. A missing slot is logged and skipped so
                // that the remaining slots still get OnGemSlotClick.
                for (var y = 0; y < gemMatrixSize; ++y)
                {
                    for (var x = 0; x < gemMatrixSize; ++x)
                    {
                        var gemSlot = gemArray[x, y];

                        if (null == gemSlot)
                        {
                            Debugger.LogErrorFormat("此位置的宝石已经删除，x：{0}，y：{1}", x, y);
                            continue;
                        }

                        gemSlot.ClickCall = OnGemSlotClick;
                    }
                }

                // The hint clip length is read from the gem at [0, 0] and used as the spacing
                // between hint plays for the whole board. If that slot is null, 0.667 seconds is
                // used instead.
                var sampleGemSlot = gemArray[0, 0];
                var remindDuration = null == sampleGemSlot
                    ? 0.667f
                    : common.Logic.GetAnimationLength(sampleGemSlot.AnimatorCtrl, "gem_match_remind");
                // Mathf.Max keeps at least one hint play per burst even if the configured loop
                // count is zero or negative.
                mRemindLoopTimes = Mathf.Max(1, Data.BattleDataMgr.Config.GemMatchRemindLoopTimes);
                mRemindDuration = remindDuration;
                // The first hint waits GemMatchRemindFrameInterval times 0.033333335 seconds,
                // which is one thirtieth of a second, so an interval of 90 shows it 3 seconds
                // after entry.
                mNextRemindTime = Time.time + 0.033333335f *
                                  Data.BattleDataMgr.Config.GemMatchRemindFrameInterval;
                // No gem is selected on entry, which is what the -1 checks in OnStop and
                // OnGemSlotClick test for.
                mSelectedGemPosition = -1;

                // Built last, after the board callbacks are bound, so that OnUpdate has a hint
                // group ready by the time the first StartMatchRemind fires.
                BuildRemindMatchGroup();
            }
        }

        /// <summary>
        /// Puts a still-selected gem back to its idle clip so the select loop does not carry over
        /// into the next procedure. The flat position is split back into [position % size, position
        /// / size].
        /// </summary>
        protected override void OnStop() //离开状态时执行该函数
        {
            if (-1 != mSelectedGemPosition)
            {
                var gemArray = mBattle.BattleUI.GemArray;
                var gemMatrixSize = mBattle.BattleUI.GemMatrixSize;
                // With a size of 8, position 19 maps to gemArray[3, 2].
                var srcGemSlot = gemArray[mSelectedGemPosition % gemMatrixSize, mSelectedGemPosition / gemMatrixSize];
                srcGemSlot.AnimatorCtrl.Play("idle", 0, 0);
            }
        }

        /// <summary>
        /// Runs every frame, so giving up the stage or turning on auto fight while the player is
        /// still deciding takes effect on the next update. Otherwise it only drives the hint timer.
        /// </summary>
        protected override void OnUpdate() //状态的主要执行部分
        {
            if (Data.BattleDataMgr.GiveUpStageIndex == Data.BattleDataMgr.CurrentStageIndex)
            {
                // 很简单，就是让它下一个状态就是结束战斗
                mBattle.ExecuteNextBattleAction();
            }
            else if (Data.BattleDataMgr.IsAutoFight)
            {
                mBattle.SwitchProcedure(new BattleProcedureAutoBattle(mBattle));
            }
            else if (Time.time >= mNextRemindTime)
            {
                // Plays the hint, then counts down the plays left in the current burst.
                StartMatchRemind();

                --mRemindLoopTimes;

                // Worked example: loop times 2, clip length 0.667 s, interval 90. At t = 3 the
                // hint plays and the count falls to 1, so the next play is at 3.667. That play
                // drops the count to 0, the count is reset to 2, and the next burst starts at
                // 3.667 + 0.667 + 3 = 7.334.
                if (mRemindLoopTimes > 0)
                    mNextRemindTime = Time.time + mRemindDuration;
                else
                {
                    // The reset re-reads the config. The pause before the next burst includes the
                    // clip length, so the gap is counted from the end of the last play.
                    mRemindLoopTimes = Mathf.Max(1, Data.BattleDataMgr.Config.GemMatchRemindLoopTimes);
                    mNextRemindTime = Time.time + mRemindDuration +
                                      0.033333335f *
                                      Data.BattleDataMgr.Config.GemMatchRemindFrameInterval;
                }
            }
        }

        /// <summary>
        /// Finds swaps of one gem into a neighbouring cell that would line up three gems of one
        /// mana type. Each swap is stored in mCoord2MatchGroup under a key built from the moving
        /// gem's position and the cell it moves into. A group lists the moving gem first, then the
        /// gems it lines up with, then any further same-type gems that would extend the line or
        /// cross it. The largest group ends up in mRemindGroup.
        /// </summary>
        private void BuildRemindMatchGroup()
        {
            var gemArray = mBattle.BattleUI.GemArray;
            var gemMatrixSize = mBattle.BattleUI.GemMatrixSize;
            int coord1, coord2, coordKey;
            commdef.MANA gemType;

            // First pass: for each cell, look for a same-type pair running along x (x, x + 1) or
            // along y (y, y + 1). Then test the six cells from which one gem could step in at
            // either end of that pair.
            for (var y = 0; y < gemMatrixSize; ++y)
            {
                for (var x = 0; x < gemMatrixSize; ++x)
                {
                    // gemType is the mana type at (x, y), and every comparison in both passes is
                    // against it.
                    gemType = gemArray[x, y].ManaType;

                    // Pair at (x, y) and (x + 1, y). The six checks below cover these moves: the
                    // gem at x - 2 sliding in; gems above or below x - 1 or x + 2 stepping into
                    // the row; and the gem at x + 3 sliding in.
                    if (x + 1 < gemMatrixSize && gemArray[x + 1, y].ManaType == gemType)
                    {
                        // The gem at x - 2 steps into x - 1 to make three in row y.
                        if (x - 2 >= 0 && gemArray[x - 2, y].ManaType == gemType)
                        {
                            coord1 = (x - 2) + (y * gemMatrixSize);
                            coord2 = (x - 1) + (y * gemMatrixSize);
                            // The key packs the moving gem's position above bit 8 and the target
                            // cell below it, so keys stay distinct while every position fits in 8
                            // bits, that is boards up to 16 by 16. Example with size 8, x = 3, y =
                            // 2: coord1 = 17, coord2 = 18, key = 17 * 256 + 18 = 4370.
                            coordKey = (coord1 << 8) + coord2;

                            // A swap already found from another pair keeps its first group. The
                            // scan goes row by row, with the x-direction checks before the
                            // y-direction ones, so the earliest find wins.
                            if (!mCoord2MatchGroup.ContainsKey(coordKey))
                            {
                                // Starts with the moving gem and the pair. The target cell x - 1
                                // is not listed, because the moving gem ends up there.
                                var coordGroup = new List<int>() {coord1, x + y * gemMatrixSize, x + 1 + y * gemMatrixSize};

                                // Once the moved gem sits at (x - 1, y), same-type gems above and
                                // below it in column x - 1 would form a crossing line, and these
                                // branches add them. x - 1 is in range because x - 2 was checked.
                                if (y - 1 >= 0 && gemArray[x - 1, y - 1].ManaType == gemType)
                                {
                                    if (y - 2 >= 0 && gemArray[x - 1, y - 2].ManaType == gemType)
                                    {
                                        coordGroup.Add((x - 1) + (y - 1) * gemMatrixSize);
                                        coordGroup.Add((x - 1) + (y - 2) * gemMatrixSize);
                                    }

                                    // When a gem below also matches, the one directly above is
                                    // added here only if the gem two above differs. The branch
                                    // just before has already added it when both gems above match.
                                    if (y + 1 < gemMatrixSize && gemArray[x - 1, y + 1].ManaType == gemType)
                                    {
                                        coordGroup.Add((x - 1) + (y + 1) * gemMatrixSize);

                                        if (y - 2 >= 0 && gemArray[x - 1, y - 2].ManaType != gemType)
                                        {
                                            coordGroup.Add((x - 1) + (y - 1) * gemMatrixSize);
                                        }

                                        if (y + 2 < gemMatrixSize && gemArray[x - 1, y + 2].ManaType == gemType)
                                        {
                                            coordGroup.Add((x - 1) + (y + 2) * gemMatrixSize);
                                        }
                                    }
                                }
                                else if (y + 2 < gemMatrixSize &&
                                         gemArray[x - 1, y + 1].ManaType == gemType &&
                                         gemArray[x - 1, y + 2].ManaType == gemType)
                                {
                                    coordGroup.Add((x - 1) + (y + 1) * gemMatrixSize);
                                    coordGroup.Add((x - 1) + (y + 2) * gemMatrixSize);
                                }

                                // Stored even when no arms were found, so every entry holds at
                                // least three positions.
                                mCoord2MatchGroup.Add(coordKey, coordGroup);
                            }
                        }

                        // The gem above x - 1 drops into (x - 1, y), extending the pair to the
                        // left.
                        if (x - 1 >= 0 && y - 1 >= 0 && gemArray[x - 1, y - 1].ManaType == gemType)
                        {
                            coord1 = (x - 1) + (y - 1) * gemMatrixSize;
                            coord2 = (x - 1) + y * gemMatrixSize;
                            coordKey = (coord1 << 8) + coord2;

                            if (!mCoord2MatchGroup.ContainsKey(coordKey))
                            {
                                // Beyond the three, the row is extended further left with x - 2
                                // and then x - 3 while they match. Two matching gems below (x - 1,
                                // y) add a crossing arm. The gem directly above is the one that
                                // moves, so no upward arm is checked.
                                var coordGroup = new List<int>() {coord1, x + y * gemMatrixSize, x + 1 + y * gemMatrixSize};

                                if (x - 2 >= 0 && gemArray[x - 2, y].ManaType == gemType)
                                {
                                    coordGroup.Add((x - 2) + y * gemMatrixSize);

                                    if (x - 3 >= 0 && gemArray[x - 3, y].ManaType == gemType)
                                    {
                                        coordGroup.Add((x - 3) + y * gemMatrixSize);
                                    }
                                }

                                if (y + 2 < gemMatrixSize &&
                                    gemArray[x - 1, y + 1].ManaType == gemType &&
                                    gemArray[x - 1, y + 2].ManaType == gemType)
                                {
                                    coordGroup.Add((x - 1) + (y + 1) * gemMatrixSize);
                                    coordGroup.Add((x - 1) + (y + 2) * gemMatrixSize);
                                }

                                mCoord2MatchGroup.Add(coordKey, coordGroup);
                            }
                        }

                        // Mirror of the case above: the gem below x - 1 rises into (x - 1, y), so
                        // the crossing arm is looked for above instead of below.
                        if (x - 1 >= 0 && y + 1 < gemMatrixSize && gemArray[x - 1, y + 1].ManaType == gemType)
                        {
                            coord1 = (x - 1) + (y + 1) * gemMatrixSize;
                            coord2 = (x - 1) + y * gemMatrixSize;
                            coordKey = (coord1 << 8) + coord2;

                            if (!mCoord2MatchGroup.ContainsKey(coordKey))
                            {
                                var coordGroup = new List<int>() {coord1, x + y * gemMatrixSize, x + 1 + y * gemMatrixSize};

                                if (x - 2 >= 0 && gemArray[x - 2, y].ManaType == gemType)
                                {
                                    coordGroup.Add((x - 2) + y * gemMatrixSize);

                                    if (x - 3 >= 0 && gemArray[x - 3, y].ManaType == gemType)
                                    {
                                        coordGroup.Add((x - 3) + y * gemMatrixSize);
                                    }
                                }

                                if (y - 2 >= 0 &&
                                    gemArray[x - 1, y - 1].ManaType == gemType &&
                                    gemArray[x - 1, y - 2].ManaType == gemType)
                                {
                                    coordGroup.Add((x - 1) + (y - 1) * gemMatrixSize);
                                    coordGroup.Add((x - 1) + (y - 2) * gemMatrixSize);
                                }

                                mCoord2MatchGroup.Add(coordKey, coordGroup);
                            }
                        }

                        // The gem above x + 2 drops into (x + 2, y). The row is extended to the
                        // right with x + 3 and x + 4, and the crossing arm is looked for below.
                        if (x + 2 < gemMatrixSize && y - 1 >= 0 && gemArray[x + 2, y - 1].ManaType == gemType)
                        {
                            coord1 = (x + 2) + (y - 1) * gemMatrixSize;
                            coord2 = (x + 2) + y * gemMatrixSize;
                            coordKey = (coord1 << 8) + coord2;

                            if (!mCoord2MatchGroup.ContainsKey(coordKey))
                            {
                                var coordGroup = new List<int>() {coord1, x + y * gemMatrixSize, x + 1 + y * gemMatrixSize};

                                if (x + 3 < gemMatrixSize && gemArray[x + 3, y].ManaType == gemType)
                                {
                                    coordGroup.Add((x + 3) + y * gemMatrixSize);

                                    if (x + 4 < gemMatrixSize && gemArray[x + 4, y].ManaType == gemType)
                                    {
                                        coordGroup.Add((x + 4) + y * gemMatrixSize);
                                    }
                                }

                                if (y + 2 < gemMatrixSize &&
                                    gemArray[x + 2, y + 1].ManaType == gemType &&
                                    gemArray[x + 2, y + 2].ManaType == gemType)
                                {
                                    coordGroup.Add((x + 2) + (y + 1) * gemMatrixSize);
                                    coordGroup.Add((x + 2) + (y + 2) * gemMatrixSize);
                                }

                                mCoord2MatchGroup.Add(coordKey, coordGroup);
                            }
                        }

                        // The gem below x + 2 rises into (x + 2, y). The row extends to the right,
                        // and the crossing arm is looked for above.
                        if (x + 2 < gemMatrixSize && y + 1 < gemMatrixSize && gemArray[x + 2, y + 1].ManaType == gemType)
                        {
                            coord1 = (x + 2) + (y + 1) * gemMatrixSize;
                            coord2 = (x + 2) + y * gemMatrixSize;
                            coordKey = (coord1 << 8) + coord2;

                            if (!mCoord2MatchGroup.ContainsKey(coordKey))
                            {
                                var coordGroup = new List<int>() {coord1, x + y * gemMatrixSize, x + 1 + y * gemMatrixSize};

                                if (x + 3 < gemMatrixSize && gemArray[x + 3, y].ManaType == gemType)
                                {
                                    coordGroup.Add((x + 3) + y * gemMatrixSize);

                                    if (x + 4 < gemMatrixSize && gemArray[x + 4, y].ManaType == gemType)
                                    {
                                        coordGroup.Add((x + 4) + y * gemMatrixSize);
                                    }
                                }

                                if (y - 2 >= 0 &&
                                    gemArray[x + 2, y - 1].ManaType == gemType &&
                                    gemArray[x + 2, y - 2].ManaType == gemType)
                                {
                                    coordGroup.Add((x + 2) + (y - 1) * gemMatrixSize);
                                    coordGroup.Add((x + 2) + (y - 2) * gemMatrixSize);
                                }

                                mCoord2MatchGroup.Add(coordKey, coordGroup);
                            }
                        }

                        // The gem at x + 3 slides into x + 2. The crossing column is x + 2,
                        // searched the same way as column x - 1 in the first case.
                        if (x + 3 < gemMatrixSize && gemArray[x + 3, y].ManaType == gemType)
                        {
                            coord1 = (x + 3) + y * gemMatrixSize;
                            coord2 = (x + 2) + y * gemMatrixSize;
                            coordKey = (coord1 << 8) + coord2;

                            if (!mCoord2MatchGroup.ContainsKey(coordKey))
                            {
                                var coordGroup = new List<int>() {coord1, x + y * gemMatrixSize, x + 1 + y * gemMatrixSize};

                                if (y - 1 >= 0 && gemArray[x + 2, y - 1].ManaType == gemType)
                                {
                                    if (y - 2 >= 0 && gemArray[x + 2, y - 2].ManaType == gemType)
                                    {
                                        coordGroup.Add((x + 2) + (y - 1) * gemMatrixSize);
                                        coordGroup.Add((x + 2) + (y - 2) * gemMatrixSize);
                                    }

                                    if (y + 1 < gemMatrixSize && gemArray[x + 2, y + 1].ManaType == gemType)
                                    {
                                        coordGroup.Add((x + 2) + (y + 1) * gemMatrixSize);

                                        // As in the first case, the gem just above is added here
                                        // only when the one two above differs, so it is not listed
                                        // twice.
                                        if (y - 2 >= 0 && gemArray[x + 2, y - 2].ManaType != gemType)
                                        {
                                            coordGroup.Add((x + 2) + (y - 1) * gemMatrixSize);
                                        }

                                        if (y + 2 < gemMatrixSize && gemArray[x + 2, y + 2].ManaType == gemType)
                                        {
                                            coordGroup.Add((x + 2) + (y + 2) * gemMatrixSize);
                                        }
                                    }
                                }
                                else if (y + 2 < gemMatrixSize &&
                                         gemArray[x + 2, y + 1].ManaType == gemType &&
                                         gemArray[x + 2, y + 2].ManaType == gemType)
                                {
                                    coordGroup.Add((x + 2) + (y + 1) * gemMatrixSize);
                                    coordGroup.Add((x + 2) + (y + 2) * gemMatrixSize);
                                }

                                mCoord2MatchGroup.Add(coordKey, coordGroup);
                            }
                        }
                    }

                    // Pair at (x, y) and (x, y + 1). The same six patterns are tested with x and y
                    // swapped, so the open ends of the pair are y - 1 and y + 2.
                    if (y + 1 < gemMatrixSize && gemArray[x, y + 1].ManaType == gemType)
                    {
                        // The gem at y - 2 moves into (x, y - 1). Row y - 1 is then searched on
                        // both sides of that cell for a crossing line.
                        if (y - 2 >= 0 && gemArray[x, y - 2].ManaType == gemType)
                        {
                            coord1 = x + (y - 2) * gemMatrixSize;
                            coord2 = x + (y - 1) * gemMatrixSize;
                            coordKey = (coord1 << 8) + coord2;

                            if (!mCoord2MatchGroup.ContainsKey(coordKey))
                            {
                                // For pairs along y, the group starts with the moving gem, then
                                // (x, y) and (x, y + 1).
                                var coordGroup = new List<int>() {coord1, x + y * gemMatrixSize, x + (y + 1) * gemMatrixSize};

                                if (x - 1 >= 0 && gemArray[x - 1, y - 1].ManaType == gemType)
                                {
                                    if (x - 2 >= 0 && gemArray[x - 2, y - 1].ManaType == gemType)
                                    {
                                        coordGroup.Add((x - 1) + (y - 1) * gemMatrixSize);
                                        coordGroup.Add((x - 2) + (y - 1) * gemMatrixSize);
                                    }

                                    if (x + 1 < gemMatrixSize && gemArray[x + 1, y - 1].ManaType == gemType)
                                    {
                                        coordGroup.Add((x + 1) + (y - 1) * gemMatrixSize);

                                        // The left neighbour is added here only when it was not
                                        // already added together with the gem two to the left.
                                        if (x - 2 >= 0 && gemArray[x - 2, y - 1].ManaType != gemType)
                                        {
                                            coordGroup.Add((x - 1) + (y - 1) * gemMatrixSize);
                                        }

                                        if (x + 2 < gemMatrixSize && gemArray[x + 2, y - 1].ManaType == gemType)
                                        {
                                            coordGroup.Add((x + 2) + (y - 1) * gemMatrixSize);
                                        }
                                    }
                                }
                                else if (x + 2 < gemMatrixSize &&
                                         gemArray[x + 1, y - 1].ManaType == gemType &&
                                         gemArray[x + 2, y - 1].ManaType == gemType)
                                {
                                    coordGroup.Add((x + 1) + (y - 1) * gemMatrixSize);
                                    coordGroup.Add((x + 2) + (y - 1) * gemMatrixSize);
                                }

                                mCoord2MatchGroup.Add(coordKey, coordGroup);
                            }
                        }

                        // The gem left of (x, y - 1) steps into it. The column is extended upward
                        // with y - 2 and y - 3, and an arm to the right in row y - 1 is checked.
                        if (x - 1 >= 0 && y - 1 >= 0 && gemArray[x - 1, y - 1].ManaType == gemType)
                        {
                            coord1 = (x - 1) + (y - 1) * gemMatrixSize;
                            coord2 = x + (y - 1) * gemMatrixSize;
                            coordKey = (coord1 << 8) + coord2;

                            if (!mCoord2MatchGroup.ContainsKey(coordKey))
                            {
                                var coordGroup = new List<int>() {coord1, x + y * gemMatrixSize, x + (y + 1) * gemMatrixSize};

                                if (y - 2 >= 0 && gemArray[x, y - 2].ManaType == gemType)
                                {
                                    coordGroup.Add(x + (y - 2) * gemMatrixSize);

                                    if (y - 3 >= 0 && gemArray[x, y - 3].ManaType == gemType)
                                    {
                                        coordGroup.Add(x + (y - 3) * gemMatrixSize);
                                    }
                                }

                                if (x + 2 < gemMatrixSize &&
                                    gemArray[x + 1, y - 1].ManaType == gemType &&
                                    gemArray[x + 2, y - 1].ManaType == gemType)
                                {
                                    coordGroup.Add((x + 1) + (y - 1) * gemMatrixSize);
                                    coordGroup.Add((x + 2) + (y - 1) * gemMatrixSize);
                                }

                                mCoord2MatchGroup.Add(coordKey, coordGroup);
                            }
                        }

                        // The gem right of (x, y - 1) steps into it. The column extends upward,
                        // and the arm is looked for to the left.
                        if (x + 1 < gemMatrixSize && y - 1 >= 0 && gemArray[x + 1, y - 1].ManaType == gemType)
                        {
                            coord1 = (x + 1) + (y - 1) * gemMatrixSize;
                            coord2 = x + (y - 1) * gemMatrixSize;
                            coordKey = (coord1 << 8) + coord2;

                            if (!mCoord2MatchGroup.ContainsKey(coordKey))
                            {
                                var coordGroup = new List<int>() {coord1, x + y * gemMatrixSize, x + (y + 1) * gemMatrixSize};

                                if (y - 2 >= 0 && gemArray[x, y - 2].ManaType == gemType)
                                {
                                    coordGroup.Add(x + (y - 2) * gemMatrixSize);

                                    if (y - 3 >= 0 && gemArray[x, y - 3].ManaType == gemType)
                                    {
                                        coordGroup.Add(x + (y - 3) * gemMatrixSize);
                                    }
                                }

                                if (x - 2 >= 0 &&
                                    gemArray[x - 1, y - 1].ManaType == gemType &&
                                    gemArray[x - 2, y - 1].ManaType == gemType)
                                {
                                    coordGroup.Add((x - 1) + (y - 1) * gemMatrixSize);
                                    coordGroup.Add((x - 2) + (y - 1) * gemMatrixSize);
                                }

                                mCoord2MatchGroup.Add(coordKey, coordGroup);
                            }
                        }

                        // The gem left of (x, y + 2) steps into it. The column extends downward
                        // with y + 3 and y + 4, and the arm is looked for to the right.
                        if (x - 1 >= 0 && y + 2 < gemMatrixSize && gemArray[x - 1, y + 2].ManaType == gemType)
                        {
                            coord1 = (x - 1) + (y + 2) * gemMatrixSize;
                            coord2 = x + (y + 2) * gemMatrixSize;
                            coordKey = (coord1 << 8) + coord2;

                            if (!mCoord2MatchGroup.ContainsKey(coordKey))
                            {
                                var coordGroup = new List<int>() {coord1, x + y * gemMatrixSize, x + (y + 1) * gemMatrixSize};

                                if (y + 3 < gemMatrixSize && gemArray[x, y + 3].ManaType == gemType)
                                {
                                    coordGroup.Add(x + (y + 3) * gemMatrixSize);

                                    if (y + 4 < gemMatrixSize && gemArray[x, y + 4].ManaType == gemType)
                                    {
                                        coordGroup.Add(x + (y + 4) * gemMatrixSize);
                                    }
                                }

                                if (x + 2 < gemMatrixSize &&
                                    gemArray[x + 1, y + 2].ManaType == gemType &&
                                    gemArray[x + 2, y + 2].ManaType == gemType)
                                {
                                    coordGroup.Add((x + 1) + (y + 2) * gemMatrixSize);
                                    coordGroup.Add((x + 2) + (y + 2) * gemMatrixSize);
                                }

                                mCoord2MatchGroup.Add(coordKey, coordGroup);
                            }
                        }

                        // The gem right of (x, y + 2) steps into it. The column extends downward,
                        // and the arm is looked for to the left.
                        if (x + 1 < gemMatrixSize && y + 2 < gemMatrixSize && gemArray[x + 1, y + 2].ManaType == gemType)
                        {
                            coord1 = (x + 1) + (y + 2) * gemMatrixSize;
                            coord2 = x + (y + 2) * gemMatrixSize;
                            coordKey = (coord1 << 8) + coord2;

                            if (!mCoord2MatchGroup.ContainsKey(coordKey))
                            {
                                var coordGroup = new List<int>() {coord1, x + y * gemMatrixSize, x + (y + 1) * gemMatrixSize};

                                if (y + 3 < gemMatrixSize && gemArray[x, y + 3].ManaType == gemType)
                                {
                                    coordGroup.Add(x + (y + 3) * gemMatrixSize);

                                    if (y + 4 < gemMatrixSize && gemArray[x, y + 4].ManaType == gemType)
                                    {
                                        coordGroup.Add(x + (y + 4) * gemMatrixSize);
                                    }
                                }

                                if (x - 2 >= 0 &&
                                    gemArray[x - 1, y + 2].ManaType == gemType &&
                                    gemArray[x - 2, y + 2].ManaType == gemType)
                                {
                                    coordGroup.Add((x - 1) + (y + 2) * gemMatrixSize);
                                    coordGroup.Add((x - 2) + (y + 2) * gemMatrixSize);
                                }

                                mCoord2MatchGroup.Add(coordKey, coordGroup);
                            }
                        }

                        // The gem at y + 3 moves into (x, y + 2). Row y + 2 is then searched on
                        // both sides for a crossing line.
                        if (y + 3 < gemMatrixSize && gemArray[x, y + 3].ManaType == gemType)
                        {
                            coord1 = x + (y + 3) * gemMatrixSize;
                            coord2 = x + (y + 2) * gemMatrixSize;
                            coordKey = (coord1 << 8) + coord2;

                            if (!mCoord2MatchGroup.ContainsKey(coordKey))
                            {
                                var coordGroup = new List<int>() {coord1, x + y * gemMatrixSize, x + (y + 1) * gemMatrixSize};

                                if (x - 1 >= 0 && gemArray[x - 1, y + 2].ManaType == gemType)
                                {
                                    if (x - 2 >= 0 && gemArray[x - 2, y + 2].ManaType == gemType)
                                    {
                                        coordGroup.Add((x - 1) + (y + 2) * gemMatrixSize);
                                        coordGroup.Add((x - 2) + (y + 2) * gemMatrixSize);
                                    }

                                    if (x + 1 < gemMatrixSize && gemArray[x + 1, y + 2].ManaType == gemType)
                                    {
                                        coordGroup.Add((x + 1) + (y + 2) * gemMatrixSize);

                                        if (x - 2 >= 0 && gemArray[x - 2, y + 2].ManaType != gemType)
                                        {
                                            coordGroup.Add((x - 1) + (y + 2) * gemMatrixSize);
                                        }

                                        if (x + 2 < gemMatrixSize && gemArray[x + 2, y + 2].ManaType == gemType)
                                        {
                                            coordGroup.Add((x + 2) + (y + 2) * gemMatrixSize);
                                        }
                                    }
                                }
                                else if (x + 2 < gemMatrixSize &&
                                         gemArray[x + 1, y + 2].ManaType == gemType &&
                                         gemArray[x + 2, y + 2].ManaType == gemType)
                                {
                                    coordGroup.Add((x + 1) + (y + 2) * gemMatrixSize);
                                    coordGroup.Add((x + 2) + (y + 2) * gemMatrixSize);
                                }

                                mCoord2MatchGroup.Add(coordKey, coordGroup);
                            }
                        }
                    }
                }
            }

            // 小L
            for (var y = 0; y < gemMatrixSize; ++y)
            {
                for (var x = 0; x < gemMatrixSize; ++x)
                {
                    gemType = gemArray[x, y].ManaType;
                    // Second pass: the moving gem fills the middle of a line rather than an end,
                    // so no two same-type gems are adjacent beforehand. Each group here holds
                    // exactly three positions, and keys already taken in the first pass are not
                    // replaced.
                    if (x + 1 < gemMatrixSize && y + 1 < gemMatrixSize && gemArray[x + 1, y + 1].ManaType == gemType)
                    {
                        // (x + 1, y - 1) and (x + 1, y + 1) match (x, y). Moving (x, y) into (x +
                        // 1, y) fills the middle of column x + 1.
                        if (y - 1 >= 0 && gemArray[x + 1, y - 1].ManaType == gemType)
                        {
                            coord1 = x + y * gemMatrixSize;
                            coord2 = (x + 1) + y * gemMatrixSize;
                            coordKey = (coord1 << 8) + coord2;

                            if (!mCoord2MatchGroup.ContainsKey(coordKey))
                            {
                                mCoord2MatchGroup.Add(coordKey, new List<int>() {coord1, (x + 1) + (y + 1) * gemMatrixSize, (x + 1) + (y - 1) * gemMatrixSize});
                            }
                        }

                        // (x, y) and (x, y + 2) match (x + 1, y + 1). That gem steps into (x, y +
                        // 1), the middle of column x.
                        if (y + 2 < gemMatrixSize && gemArray[x, y + 2].ManaType == gemType)
                        {
                            coord1 = (x + 1) + (y + 1) * gemMatrixSize;
                            coord2 = x + (y + 1) * gemMatrixSize;
                            coordKey = (coord1 << 8) + coord2;

                            if (!mCoord2MatchGroup.ContainsKey(coordKey))
                            {
                                mCoord2MatchGroup.Add(coordKey, new List<int>() {coord1, x + y * gemMatrixSize, x + (y + 2) * gemMatrixSize});
                            }
                        }

                        // (x, y) and (x + 2, y) match. The gem at (x + 1, y + 1) steps into (x +
                        // 1, y), the middle of row y.
                        if (x + 2 < gemMatrixSize && gemArray[x + 2, y].ManaType == gemType)
                        {
                            coord1 = (x + 1) + (y + 1) * gemMatrixSize;
                            coord2 = (x + 1) + y * gemMatrixSize;
                            coordKey = (coord1 << 8) + coord2;

                            if (!mCoord2MatchGroup.ContainsKey(coordKey))
                            {
                                mCoord2MatchGroup.Add(coordKey, new List<int>() {coord1, x + y * gemMatrixSize, (x + 2) + y * gemMatrixSize});
                            }
                        }

                        // (x - 1, y + 1) and (x + 1, y + 1) match. (x, y) steps into (x, y + 1),
                        // the middle of row y + 1.
                        if (x - 1 >= 0 && gemArray[x - 1, y + 1].ManaType == gemType)
                        {
                            coord1 = x + y * gemMatrixSize;
                            coord2 = x + (y + 1) * gemMatrixSize;
                            coordKey = (coord1 << 8) + coord2;

                            if (!mCoord2MatchGroup.ContainsKey(coordKey))
                            {
                                mCoord2MatchGroup.Add(coordKey, new List<int>() {coord1, (x - 1) + (y + 1) * gemMatrixSize, (x + 1) + (y + 1) * gemMatrixSize});
                            }
                        }
                    }
                }
            }

            // An empty map means no swap of these shapes was found. The message is only logged,
            // and mRemindGroup stays empty, which makes StartMatchRemind return at once.
            if (0 == mCoord2MatchGroup.Count)
                Debugger.Log("宝石地图已死");
            else
            {
                // Tracks the largest skull group and the largest group of any other type
                // separately. -1 marks that none has been found yet.
                var maxGroupKey = -1;
                var maxSkullGroupKey = -1;

                foreach (var item in mCoord2MatchGroup)
                {
                    // A group's mana type is read from its first entry, the moving gem, which in
                    // every pattern above has the pattern's type.
                    var gemTypeTemp = gemArray[item.Value[0] % gemMatrixSize, item.Value[0] / gemMatrixSize].ManaType;

                    switch (gemTypeTemp)
                    {
                        case commdef.MANA.SKULL:
                        {
                            // Only a strictly larger count replaces the current best, so among
                            // equal sizes the group met first in the dictionary's enumeration is
                            // kept.
                            if (maxSkullGroupKey < 0 ||
                                item.Value.Count > mCoord2MatchGroup[maxSkullGroupKey].Count)
                            {
                                maxSkullGroupKey = item.Key;
                            }

                            break;
                        }

                        default:
                        {
                            if (maxGroupKey < 0 ||
                                item.Value.Count > mCoord2MatchGroup[maxGroupKey].Count)
                            {
                                maxGroupKey = item.Key;
                            }

                            break;
                        }
                    }
                }

                // A kind with no group keeps a size of 0.
                var maxGroupSize = 0;

                if (maxGroupKey >= 0)
                    maxGroupSize = mCoord2MatchGroup[maxGroupKey].Count;

                var maxSkullGroupSize = 0;

                if (maxSkullGroupKey >= 0)
                    maxSkullGroupSize = mCoord2MatchGroup[maxSkullGroupKey].Count;

                List<int> remindGroup;

                // Skull wins ties: sizes 4 and 4 pick the skull group, while 3 against 5 picks the
                // other. If one kind is missing, its size stays 0 and the other is chosen. The map
                // is non-empty on this path, so at least one key is set.
                if (maxSkullGroupSize >= maxGroupSize)
                    remindGroup = mCoord2MatchGroup[maxSkullGroupKey];
                else
                    remindGroup = mCoord2MatchGroup[maxGroupKey];

                // Flat positions are turned back into slot references so that StartMatchRemind can
                // animate them directly.
                for (var i = 0; i < remindGroup.Count; ++i)
                {
                    var gemSlot = gemArray[remindGroup[i] % gemMatrixSize, remindGroup[i] / gemMatrixSize];
                    mRemindGroup.Add(gemSlot);
                }

                // Every stored group starts with three positions, so fewer than three is logged as
                // an error.
                if (mRemindGroup.Count < 3)
                    Debugger.LogError("BattleProcedureBattleWait，匹配消除提升数量错误：" + mRemindGroup.Count);
            }
        }

        /// <summary>
        /// Restarts the hint clip from its first frame on each gem of the chosen group, at the
        /// current battle speed. It does nothing when there is no group or auto fight is on.
        /// </summary>
        private void StartMatchRemind()
        {
            if (0 == mRemindGroup.Count || Data.BattleDataMgr.IsAutoFight)
                return;

            for (var i = 0; i < mRemindGroup.Count; ++i)
            {
                // The selected gem is skipped so its select clip is not replaced by the hint.
                if (mSelectedGemPosition != mRemindGroup[i].Position)
                {
                    mRemindGroup[i].AnimatorCtrl.speed = common.Logic.GetBattleSpeedMultiplier();
                    mRemindGroup[i].AnimatorCtrl.Play("gem_match_remind", 0, 0);
                }
            }
        }

        // 传来的必须是相邻的坐标
        private bool CanMove(int position1, int position2)
        {
            // Returns true if swapping the two neighbouring gems would line up three of one type
            // through either cell. row values index the first array dimension (position % size)
            // and column values the second (position / size), as in gemArray[x, y].
            var gemArray = mBattle.BattleUI.GemArray;
            var gemMatrixSize = mBattle.BattleUI.GemMatrixSize;

            int row1 = position1 % gemMatrixSize, column1 = position1 / gemMatrixSize,
                row2 = position2 % gemMatrixSize, column2 = position2 / gemMatrixSize;

            // After the swap, position1 holds the gem now at position2, so that gem's type is
            // tested around position1, first along the first index and then along the second.
            var _s_manaTypeFirst = gemArray[row2, column2].ManaType;

            // A same-type cell one step away must not be position2 itself, because that cell will
            // hold the other gem after the swap. Cells two steps away can never be position2,
            // since the two positions are neighbours.
            if (row1 - 1 >= 0 && gemArray[row1 - 1, column1].ManaType == _s_manaTypeFirst &&
                (row1 - 1 != row2 || column1 != column2))
            {
                // Three shapes per axis are tried: two before, one before and one after, or two
                // after.
                if (row1 - 2 >= 0 && gemArray[row1 - 2, column1].ManaType == _s_manaTypeFirst)
                {
                    return true;
                }
                else if (row1 + 1 < gemMatrixSize && gemArray[row1 + 1, column1].ManaType == _s_manaTypeFirst)
                {
                    if (row1 + 1 != row2 || column1 != column2)
                    {
                        return true;
                    }
                }
            }
            else if (row1 + 2 < gemMatrixSize && gemArray[row1 + 1, column1].ManaType == _s_manaTypeFirst)
            {
                if (row1 + 1 != row2 || column1 != column2)
                {
                    if (gemArray[row1 + 2, column1].ManaType == _s_manaTypeFirst)
                    {
                        return true;
                    }
                }
            }

            // The same test along the second index, with the same exclusion of position2.
            if (column1 - 1 >= 0 && gemArray[row1, column1 - 1].ManaType == _s_manaTypeFirst &&
                (row1 != row2 || column1 - 1 != column2))
            {
                if (column1 - 2 >= 0 && gemArray[row1, column1 - 2].ManaType == _s_manaTypeFirst)
                {
                    return true;
                }
                else if (column1 + 1 < gemMatrixSize && gemArray[row1, column1 + 1].ManaType == _s_manaTypeFirst)
                {
                    if (row1 != row2 || column1 + 1 != column2)
                    {
                        return true;
                    }
                }
            }
            else if (column1 + 2 < gemMatrixSize && gemArray[row1, column1 + 1].ManaType == _s_manaTypeFirst)
            {
                if (row1 != row2 || column1 + 1 != column2)
                {
                    if (gemArray[row1, column1 + 2].ManaType == _s_manaTypeFirst)
                    {
                        return true;
                    }
                }
            }

            // Then the reverse: the gem now at position1 is tested around position2, excluding
            // position1.
            var _s_manaTypeSecond = gemArray[row1, column1].ManaType;

            // Example with size 8: position1 = 10 is [2, 1] and position2 = 11 is [3, 1]. The
            // first half asks whether the gem at 11 matches [0, 1] and [1, 1]. Because [2, 1] is
            // excluded here, this half falls through to whether the gem at 10 matches [4, 1] and
            // [5, 1].
            if (row2 - 1 >= 0 && gemArray[row2 - 1, column2].ManaType == _s_manaTypeSecond &&
                (row2 - 1 != row1 || column2 != column1))
            {
                if (row2 - 2 >= 0 && gemArray[row2 - 2, column2].ManaType == _s_manaTypeSecond)
                {
                    return true;
                }
                else if (row2 + 1 < gemMatrixSize && gemArray[row2 + 1, column2].ManaType == _s_manaTypeSecond)
                {
                    if (row2 + 1 != row1 || column2 != column1)
                    {
                        return true;
                    }
                }
            }
            else if (row2 + 2 < gemMatrixSize && gemArray[row2 + 1, column2].ManaType == _s_manaTypeSecond)
            {
                if (row2 + 1 != row1 || column2 != column1)
                {
                    if (gemArray[row2 + 2, column2].ManaType == _s_manaTypeSecond)
                    {
                        return true;
                    }
                }
            }

            if (column2 - 1 >= 0 && gemArray[row2, column2 - 1].ManaType == _s_manaTypeSecond &&
                (row2 != row1 || column2 - 1 != column1))
            {
                if (column2 - 2 >= 0 && gemArray[row2, column2 - 2].ManaType == _s_manaTypeSecond)
                {
                    return true;
                }
                else if (column2 + 1 < gemMatrixSize && gemArray[row2, column2 + 1].ManaType == _s_manaTypeSecond)
                {
                    if (row2 != row1 || column2 + 1 != column1)
                    {
                        return true;
                    }
                }
            }
            else if (column2 + 2 < gemMatrixSize && gemArray[row2, column2 + 1].ManaType == _s_manaTypeSecond)
            {
                if (row2 != row1 || column2 + 1 != column1)
                {
                    if (gemArray[row2, column2 + 2].ManaType == _s_manaTypeSecond)
                    {
                        return true;
                    }
                }
            }

            // No line of three passes through either cell.
            return false;
        }

        /// <summary>
        /// True only for a living unit whose id is the current turn's unit and whose mana spell is
        /// full, meaning MaxMana is above zero and Mana is at least MaxMana. A spell with MaxMana 0
        /// never counts as ready.
        /// </summary>
        private bool CanCastSpell(Unit unit)
        {
            if (unit.IsDead || unit.UnitData.UnitId != Data.BattleDataMgr.CurrentTurnUnitId)
                return false;

            var spell = unit.GetManaSpell();

            if (null == spell || spell.MaxMana <= 0 || spell.Mana < spell.MaxMana)
                return false;

            return true;
        }

        /// <summary>
        /// Cells side by side or one above the other. A difference of 1 counts only within one row,
        /// so the last cell of a row and the first of the next are not taken as neighbours.
        /// </summary>
        private bool IsNeighbour(int a, int b)
        {
            int gemMatrixSize = mBattle.BattleUI.GemMatrixSize;
            // With size 8, positions 7 and 8 differ by 1, but 7 / 8 = 0 and 8 / 8 = 1, so they are
            // not neighbours. Positions 3 and 11 differ by 8 and are neighbours.
            return ((a == b - 1 || a == b + 1) && a / gemMatrixSize == b / gemMatrixSize) ||
                   a == b - gemMatrixSize ||
                   a == b + gemMatrixSize;
        }

        /// <summary>
        /// A drag ending on a cell that is not a neighbour of its start is ignored and the state
        /// stays. Otherwise the pair goes, src first, either to the real move or to the
        /// refused-swap animation.
        /// </summary>
        private void OnGemDrag(int src, int dst)
        {
            if (IsNeighbour(src, dst))
            {
                if (CanMove(src, dst))
                {
                    mBattle.SwitchProcedure(new BattleProcedureMoveGem(mBattle, src, dst));
                }
                else
                {
                    mBattle.SwitchProcedure(new BattleProcedureCannotMoveGem1(mBattle, src, dst));
                }
            }
        }

        /// <summary>
        /// Card clicks do nothing in auto fight. A unit that CanCastSpell approves opens the spell
        /// panel, and any other unit, including those whose turn it is not, opens the detail panel.
        /// </summary>
        private void OnCardSlotClick(Unit unit)
        {
            if (Data.BattleDataMgr.IsAutoFight)
                return;

            if (CanCastSpell(unit))
                GameUI.Open(garravex.PanelId.spell_cast, unit);
            else
                GameUI.Open(garravex.PanelId.battle_card_detail, unit);
        }

        /// <summary>
        /// Two-click selection driven by mSelectedGemPosition. With nothing selected, the clicked
        /// gem starts its select clip. Clicking the same gem again clears the choice. A neighbour
        /// of the selected gem triggers a swap. Any other gem takes over the selection.
        /// </summary>
        private void OnGemSlotClick(int position)
        {
            var gemArray = mBattle.BattleUI.GemArray;
            var gemMatrixSize = mBattle.BattleUI.GemMatrixSize;
            // column is the first array index and row the second here, the same split as position
            // % size and position / size elsewhere in this class.
            var column = position % gemMatrixSize;
            var row = position / gemMatrixSize;
            var gemSlot = gemArray[column, row];

            if (-1 == mSelectedGemPosition)
            {
                // Speed is set before playing, so the select clip follows the battle speed
                // setting.
                gemSlot.AnimatorCtrl.speed = common.Logic.GetBattleSpeedMultiplier();
                gemSlot.AnimatorCtrl.Play("gem_select", 0, 0);
                mSelectedGemPosition = position;
            }
            else if (position == mSelectedGemPosition)
            {
                gemSlot.AnimatorCtrl.Play("idle", 0, 0);
                mSelectedGemPosition = -1;
            }
            else if (IsNeighbour(position, mSelectedGemPosition))
            {
                // The newly clicked gem is passed as the source and the selected gem as the
                // destination, the reverse of the click order. The selected gem keeps its select
                // clip until OnStop resets it.
                if (CanMove(position, mSelectedGemPosition))
                {
                    mBattle.SwitchProcedure(new BattleProcedureMoveGem(mBattle, position, mSelectedGemPosition));
                }
                else
                {
                    mBattle.SwitchProcedure(new BattleProcedureCannotMoveGem1(mBattle, position, mSelectedGemPosition));
                }
            }
            else
            {
                // The old selection goes back to idle before the new gem starts its select clip,
                // so only one gem shows as selected.
                var srcGemSlot = gemArray[mSelectedGemPosition % gemMatrixSize,
                    mSelectedGemPosition / gemMatrixSize];
                srcGemSlot.AnimatorCtrl.Play("idle", 0, 0);
                gemSlot.AnimatorCtrl.speed = common.Logic.GetBattleSpeedMultiplier();
                gemSlot.AnimatorCtrl.Play("gem_select", 0, 0);
                mSelectedGemPosition = position;
            }
        }
    }


    /// <summary>
    /// Animates a refused swap: the two gems slide toward each other's places, and once both have
    /// arrived the same pair is handed to BattleProcedureCannotMoveGem2. While it runs, living
    /// cards open only the detail panel.
    /// </summary>
    public class BattleProcedureCannotMoveGem1 : BattleProcedure // 不匹配交换状态
    {
        /// <summary>
        /// Flat positions of the two gems, passed on unchanged to the next procedure.
        /// </summary>
        private int mSrc;
        private int mDst;
        /// <summary>
        /// One mover per gem, created in OnBegin and advanced every frame in OnUpdate.
        /// </summary>
        private MoveLocation mMoveSrc;
        private MoveLocation mMoveDst;

        public BattleProcedureCannotMoveGem1(Battle battle, int src, int dst) : base(battle)
        {
            mSrc = src;
            mDst = dst;
        }

        protected override void OnBegin() //进入状态时执行该函数
        {
            var gemArray = mBattle.BattleUI.GemArray;
            var gemMatrixSize = mBattle.BattleUI.GemMatrixSize;

            // Rebinds living cards so that a click during the animation opens only the detail
            // panel, never the spell panel.
            for (var i = 0; i < mBattle.UnitList.Count; ++i)
            {
                var unit = mBattle.UnitList[i];

                if (!unit.IsDead)
                    unit.Card.ClickCall = OnCardSlotClick;
            }

            // Each mover starts at its own slot's local position and heads for the other slot's,
            // so the two gems cross over each other.
            var srcGemSlot = gemArray[mSrc % gemMatrixSize, mSrc / gemMatrixSize];
            var dstGemSlot = gemArray[mDst % gemMatrixSize, mDst / gemMatrixSize];

            mMoveSrc = new MoveLocation(srcGemSlot.transform);
            mMoveSrc.LocalFrom = srcGemSlot.transform.localPosition;
            mMoveSrc.LocalTo = dstGemSlot.transform.localPosition;
            mMoveDst = new MoveLocation(dstGemSlot.transform);
            mMoveDst.LocalFrom = dstGemSlot.transform.localPosition;
            mMoveDst.LocalTo = srcGemSlot.transform.localPosition;

            // A zero or negative configured speed is logged and replaced by 5 for both gems, so
            // the movers get a positive speed on both paths.
            if (Data.BattleDataMgr.Config.GemExchangeSpeed <= 0)
            {
                Debugger.LogError("宝石交换速度为零");
                mMoveSrc.Speed = 5;
                mMoveDst.Speed = 5;
            }
            else
            {
                mMoveSrc.Speed = Data.BattleDataMgr.Config.GemExchangeSpeed;
                mMoveDst.Speed = Data.BattleDataMgr.Config.GemExchangeSpeed;
            }

            // Both movers get the current battle speed multiplier, the same one used for the gem
            // clips in the waiting state.
            mMoveSrc.SpeedMultiplier = common.Logic.GetBattleSpeedMultiplier();
            mMoveDst.SpeedMultiplier = common.Logic.GetBattleSpeedMultiplier();
            // Movement starts here, and OnUpdate then advances it frame by frame.
            mMoveSrc.Start();
            mMoveDst.Start();
        }

        protected override void OnStop() //离开状态时执行该函数
        {
        }

        protected override void OnUpdate() //状态的主要执行部分
        {
            mMoveSrc.FrameProcess();
            mMoveDst.FrameProcess();

            // The next procedure starts only after both movers report completion; if one finishes
            // first, this state keeps updating until the other does.
            if (mMoveSrc.IsCompleted && mMoveDst.IsCompleted)
                mBattle.SwitchProcedure(new BattleProcedureCannotMoveGem2(mBattle, mSrc, mDst));
        }

        /// <summary>
        /// Unlike the waiting state, no spell check is made here, and the click is ignored in auto
        /// fight.
        /// </summary>
        private void OnCardSlotClick(Unit unit)
        {
            if (!Data.BattleDataMgr.IsAutoFight)
                GameUI.Open(garravex.PanelId.battle_card_detail, unit);
        }
    }
}
