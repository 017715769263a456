/*
 * Builds a stage. On begin it listens for panel closes, shows the stage prompt, fills the empty
 * gem slots with falling gems, creates or removes the big boss health bar by enemy formation, and
 * instantiates a card for every unit of the stage. Each update advances the gem fall; once the
 * fall has finished or never started and the prompt is done, stage 0 switches to an init-completed
 * procedure and later stages go to the battle's next action. The prompt flag is set either
 * directly for non-guild battles or by the battle_stage_start panel closing.
 */
using common;
using commdef;
using static Data;
using pb;
using System;
using System.Collections.Generic;
using UnityEngine;
using Debug = UnityEngine.Debugger;


namespace battle
{
    public class BattleProcedureStageStart : BattleProcedure
    {
        private StageStart mStageStart;
        /// <summary>
        /// Stays null when the stage has no initial gem list, and OnUpdate treats null as a
        /// finished fall.
        /// </summary>
        private GemProcess mGemFallManager;
        private bool mStagePromptFinish = false;

        public BattleProcedureStageStart(Battle battle, StageStart stageStart)
            : base(battle)
        {
            mStageStart = stageStart;
        }

        protected override void OnBegin()
        {
            RegisterGlobalEvent<garravex.PanelId>(GameEvent.PanelClose, OnPanelClose);
            BuildStagePrompt();
            StartFallGem();
            BuildBigBattleSlider();
            BuildBattleCard();
        }

        protected override void OnStop()
        {
        }

        protected override void OnUpdate()
        {
            if(mGemFallManager!=null)
                mGemFallManager.FrameProcess();

            if (mGemFallManager == null || mGemFallManager.IsCompleted)
            {
                if (mStagePromptFinish)
                {
                    // Stage index 0 goes to an init-completed procedure, with the three arena
                    // types using their own one; any later stage continues with the next battle
                    // action.
                    if (mStageStart.StageIndex == 0)
                    {
                        switch (BattleDataMgr.Data.BattleType)
                        {
                            case BATTLE_TYPE.PVE_ARENA_NPC:
                            case BATTLE_TYPE.PVE_ARENA_DUEL:
                            case BATTLE_TYPE.PVE_ARENA_REVENGE:
                                mBattle.SwitchProcedure(new BattleProcedureArenaInitCompleted(mBattle));
                                break;
                            default:
                                mBattle.SwitchProcedure(new BattleProcedureInitCompleted(mBattle));
                                break;
                        }
                    }
                    else
                    {
                        mBattle.ExecuteNextBattleAction();
                    }
                }
            }
        }

        #region Private Method
        private void OnPanelClose(garravex.PanelId panelId)
        {
            if (panelId == garravex.PanelId.battle_stage_start)
            {
                mStagePromptFinish = true;
            }
        }

        private void BuildStagePrompt()
        {
            switch (BattleDataMgr.Data.BattleType)
            {
                case BATTLE_TYPE.PVE_GUILD_BATTLE:
                    mBattle.BattleUI.StageTextContainer.SetActive(true);
                    // StageIndex is 0-based, so index 0 shows ROUND 1.
                    mBattle.BattleUI.StageText.text = "ROUND " + (mStageStart.StageIndex + 1);
                    GameUI.Open(garravex.PanelId.battle_stage_start, new object[] { mStageStart });
                    break;
                default:
                    mBattle.BattleUI.StageTextContainer.SetActive(false);
                    mStagePromptFinish = true;
                    break;
            }
        }

        // 构建BOSS血条
        private void BuildBigBattleSlider()
        {
            // Only the two big boss formations show the bar. The prefab is instantiated once and
            // kept on BattleUI, so a later stage with such a formation reuses it, while any other
            // formation destroys a leftover bar.
            switch (BattleDataMgr.EnemyFormationType)
            {
                case FORMATION_TYPE.BIG_BOSS_WITH_TWO_CRYSTAL:
                case FORMATION_TYPE.BIG_BOSS_WITH_PUPPET:
                    mBattle.BattleUI.BigBattleSliderParent.gameObject.SetActive(true);
                    if (null == mBattle.BattleUI.BigBattleSlider)
                    {
                        UnityEngine.Object obj = ResourceManager.Load("Prefab/Battle/Main", "BigBattleSlider");
                        GameObject gobj = GameObject.Instantiate(obj) as GameObject;
                        RectTransform root = gobj.transform as RectTransform;
                        root.SetParent(mBattle.BattleUI.BigBattleSliderParent);
                        root.localScale = Vector3.one;
                        root.anchoredPosition = Vector2.zero;
                        mBattle.BattleUI.BigBattleSlider = gobj.GetComponent<BattleSlider>();
                    }
                    break;
                default:
                    if (null != mBattle.BattleUI.BigBattleSlider)
                    {
                        GameObject.Destroy(mBattle.BattleUI.BigBattleSlider.gameObject);
                        mBattle.BattleUI.BigBattleSlider = null;
                    }
                    break;
            }
        }

        private void BuildBattleCard()
        {
            // A stage index past StageUnitDataList leaves the stage with no cards and only logs an
            // error.
            if (mStageStart.StageIndex >= BattleDataMgr.Data.StageUnitDataList.Count)
            {
                Debug.LogErrorFormat("StageStart的Index超出范围，index：{0}，Count：{1}", mStageStart.StageIndex, 
                    BattleDataMgr.Data.StageUnitDataList.Count);
                return;
            }
            var allyFormationCfg = DbcManager.GetBattleFormation(BattleDataMgr.AllyFormationType);
            var enemyFormationCfg = DbcManager.GetBattleFormation(BattleDataMgr.EnemyFormationType);
            RectTransform[] allyRoots = mBattle.BattleUI.GetAllyCardParent(BattleDataMgr.AllyFormationType);
            RectTransform[] enemyRoots = mBattle.BattleUI.GetEnemyCardParent(BattleDataMgr.EnemyFormationType);
            Vector3 scale = Vector3.one;
            Vector2 posZero = Vector2.zero;
            List<UnitData> unitList = BattleDataMgr.Data.StageUnitDataList[mStageStart.StageIndex];
            for (int i = 0; i < unitList.Count; ++i)
            {
                garravex.Card cardCfg = DbcManager.GetCard(unitList[i].TemplateId);
                UnityEngine.Object obj;
                // The formation entry for the unit's side and position decides which of the card's
                // prefabs is loaded: upper crystal, lower crystal or default.
                garravex.BattleFormation.UnitInfo unitInfo = Logic.GetFormationUnitInfoByPositionNumber(
                    unitList[i].IsAlly ? allyFormationCfg : enemyFormationCfg, unitList[i].PositionNumber);

                switch (unitInfo.unit_show_type)
                {
                    case garravex.UnitShowType.upper_crystal:
                        obj = ResourceManager.Load("Prefab/Battle/Card", cardCfg.upper_crystal_prefab_name);
                        break;
                    case garravex.UnitShowType.lower_crystal:
                        obj = ResourceManager.Load("Prefab/Battle/Card", cardCfg.lower_crystal_prefab_name);
                        break;
                    default:
                        obj = ResourceManager.Load("Prefab/Battle/Card", cardCfg.default_prefab_name);
                        break;
                }
                GameObject gobj = GameObject.Instantiate(obj) as GameObject;
                // Appending the unit id gives each card instance a distinct name.
                gobj.name = gobj.name + "_" + unitList[i].UnitId;
                RectTransform rootTrans = gobj.transform as RectTransform;

                // PositionNumber is 1-based, so position 1 uses the first slot of its side's
                // array.
                RectTransform parentTrans = unitList[i].IsAlly ? allyRoots[unitList[i].PositionNumber - 1]
                                : enemyRoots[unitList[i].PositionNumber - 1];
                parentTrans.gameObject.SetActive(true);
                rootTrans.SetParent(parentTrans);
                rootTrans.localScale = scale;
                rootTrans.anchoredPosition = posZero;
                // The card takes the slot's size delta, scale one and zero anchored offset, so it
                // sits at the slot's anchor with the slot's size.
                rootTrans.sizeDelta = parentTrans.sizeDelta;

                BattleCard card = gobj.GetComponent<BattleCard>();
                Unit unit = new Unit(mBattle, unitList[i], card);
                // The card is linked to its Unit before the battle registers the unit.
                card.Initialize(unit);
                mBattle.AddUnit(unit);
            }
        }

        // 启动下落
        private void StartFallGem()
        {
            // InitializedGemList is consumed from its front as new gems are made, so this call
            // empties the StageStart's own list; with no list no fall starts.
            List<MANA> initGemList = mStageStart.InitializedGemList;
            if (initGemList == null)
                return;
            Debug.Log("宝石初始化数量：" + initGemList.Count);
            GemSlot[,] gemArray = mBattle.BattleUI.GemArray;
            int size = mBattle.BattleUI.GemMatrixSize;
            // step is the distance between neighbouring slot centres, and the origin centres the
            // matrix on zero: size 7 and step 100 give -300, so column 0 sits at -300 and column 6
            // at 300.
            float step = mBattle.BattleUI.GemGridSize + mBattle.BattleUI.GemGridInterval;// 步长
            // 本地位置，生成原点
            float localFromX = -step * (size - 1) / 2;
            float localFromY = -step * (size - 1) / 2;
            int x, y;
            Vector2 to=new Vector2(), localPosition=new Vector2();
            List<GemFallInfo> fallInfoGroup = new List<GemFallInfo>();
            // 宝石下落信息组 二维数组，用于列组产生下落
            List<List<List<GemFallInfo>>> groupList = new List<List<List<GemFallInfo>>>();
            for (x = 0; x < size; ++x)
            {
                List<List<GemFallInfo>> fallInfoGroupArray = new List<List<GemFallInfo>>();
                int removeCount = 0;
                fallInfoGroup.Clear();
                for (y = 0; y < size; ++y)
                {
                    // y runs bottom to top; an empty slot raises removeCount and closes the
                    // current segment, even when that segment is empty.
                    if (null == gemArray[x,y]) // 宝石位置
                    {
                        ++removeCount;
                        Debug.LogFormat("宝石消除位置，x:{0}，y:{1}", x, y);
                        // 完成一组下降，启动组产生下落
                        fallInfoGroupArray.Add(new List<GemFallInfo>(fallInfoGroup));
                        fallInfoGroup.Clear();
                    }
                    else if (removeCount > 0)
                    {
                        // A gem above removeCount holes drops that many rows: with holes at y 1
                        // and 3, the gem at y 4 moves to y 2 and its target moves down two steps.
                        int toY = y - removeCount;
                        GemSlot gem = gemArray[x, y];
                        gemArray[x, y] = null;
                        gem.name = x + "_" + toY;
                        // Position is the flat index x + y * size; with size 7, slot (2, 1) is 9.
                        gem.Position = x + toY * size;
                        gemArray[x, toY] = gem;

                        to.x = gem.transform.localPosition.x;
                        to.y = gem.transform.localPosition.y - (step * removeCount);
                        fallInfoGroup.Add(new GemFallInfo { Gem = gem, LocalTo = to });
                    }
                }
                // Gems left above the last hole form their own segment.
                if (fallInfoGroup.Count > 0)
                {
                    fallInfoGroupArray.Add(new List<GemFallInfo>(fallInfoGroup));
                    fallInfoGroup.Clear();
                }
                if (removeCount > 0)
                {
                    Debug.LogFormat("第{0}列宝石消除数量: {1}", x, removeCount);
                    for (int j = 0; j < removeCount; ++j)
                    {
                        // New gems fill the top removeCount rows: each spawns at row size + j
                        // above the matrix and falls removeCount steps, so with size 7 and two
                        // holes they start at rows 7 and 8 and land in rows 5 and 6.
                        y = size - removeCount + j;
                        // Mana is taken in list order, column by column from x = 0 and bottom to
                        // top within a column.
                        MANA mana = initGemList[0];
                        initGemList.RemoveAt(0);
                        localPosition.x = localFromX + x * step;
                        localPosition.y = localFromY + (size + j) * step;

                        GemSlot gem = mBattle.BattleUI.RetrieveGem(mana, localPosition);
                        gem.name = x + "_" + y;
                        gem.Position = x + y * size;
                        gemArray[x, y] = gem;

                        to.x = gem.transform.localPosition.x;
                        to.y = gem.transform.localPosition.y - (step * removeCount);
                        fallInfoGroup.Add(new GemFallInfo { Gem = gem, LocalTo = to });
                    }
                }
                // The new gems of a column form its final segment.
                if (fallInfoGroup.Count > 0)
                {
                    fallInfoGroupArray.Add(new List<GemFallInfo>(fallInfoGroup));
                    fallInfoGroup.Clear();
                }
                // Columns without holes add no entry to groupList.
                if (fallInfoGroupArray.Count > 0)
                {
                    groupList.Add(fallInfoGroupArray);
                }
            }
            // The fall manager gets every column at once and is then driven by OnUpdate through
            // FrameProcess.
            mGemFallManager = new GemFallManager(mBattle, groupList);
            mGemFallManager.Start();
            
            // Mana left over after every hole is filled is only logged.
            if (initGemList.Count > 0)
            {
                Debug.LogError("未填充完，剩余："+initGemList.Count);
            }
        }
        #endregion
    }
}
