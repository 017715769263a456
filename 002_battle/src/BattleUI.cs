/*
 * Drives the battle screen's UI: the scene background, the setting, speed and auto controls, the
 * card anchor arrays for each formation, the effect reference points, and the gem board's pooling
 * and match logic. OnStart wires the controls and picks the background from the battle type held
 * in BattleDataMgr.Data. Gems come from RetrieveGem, which reuses slots returned by
 * AddDestroyedGem before it builds new ones from a prefab. RandomValidGemMap produces a flat list
 * of mana types, indexed column + row × size, that has no ready-made threes and has a swap that
 * IsMapDead accepts. BuildCrushGemIndexList scans the live mGemArray for runs of three or more and
 * merges crossing row and column runs into single match lists. Board size and gem arrays are read
 * from fields that callers set through the properties.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using common;
using commdef;

using garravex;

using battle;
using pb.card;
using static Data;

using garravex;

public class BattleUI : MainUI
{
    public GameObject Container;

    #region 场景背景

    public Image Background;

    #endregion

    #region 行为描述

    public MiniChat MiniChat;

    #endregion

    #region 主题名称

    public GameObject StageTextContainer;

    public Text StageText;

    #endregion

    #region 宝石棋盘宝石对象池

    [Space]
    public RectTransform GemBoardBg;

    public RectTransform GemGridParent;
    public RectTransform GemGrid;

    public RectTransform GemBoardMask;

    public RectTransform GemParent;

    public GemDragger GemDragger;

    #endregion

    #region 敌我双方血量/怒气/BOSS血量

    [Space]
    public RectTransform BigBattleSliderParent;
    #endregion

    #region 卡牌

    /// <summary>
    /// One anchor array per formation type; GetAllyCardParent and GetEnemyCardParent choose among
    /// them.
    /// </summary>
    public RectTransform[] Ally3CardCenterParent;
    public RectTransform[] Ally4CardParent;
    public RectTransform[] Ally5CardParent;
    public RectTransform[] Ally20CardParent;

    public RectTransform[] Enemy3CardCenterParent;
    public RectTransform[] Enemy4CardParent;
    public RectTransform[] Enemy5CardParent;
    public RectTransform[] SmallBoss3CardParent;
    public RectTransform[] SmallBoss5CardParent;
    public RectTransform[] DoubleBoss4CardParent;
    public RectTransform[] ThreeSmallBossInit1CardParent;
    public RectTransform[] BigBossWithCrystalParent;
    public RectTransform[] BigBossWithPuppetParent;
    public RectTransform[] WorldBossParent;

    #endregion

    #region 特效层级

    [Space]
    public RectTransform GemEffectLayer;
    public RectTransform KilledLootEffectLayer;
    public RectTransform SpellCastEffectLayer;
    public RectTransform GemExplodeEffectLayer;
    public RectTransform FocusTargetEffectLayer;
    public RectTransform MatrixManualTargetEffectLayer;
    public GameObject MovieMaskLayer;
    public GameObject SettingBtnLayout;
    public RectTransform SelectTargetLayer;
    public RectTransform SpellChargeLayer;

    #endregion

    #region 按钮

    [Space]
    public Button SettingBtn;

    public Button SpeedBtn;

    public UIToggle AutoToggle;
    public Button SkipBtn;
    #endregion

    #region 命中/特效参考点

    [Space]
    public Transform BattleSettingPoint;

    // 行为攻击
    public Transform AllAllyCenterStrikePoint;
    public Transform AllAllyCenterEffectPoint;
    public Transform AllNormalEnemyCenterStrikePoint;
    public Transform AllNormalEnemyCenterEffectPoint;

    public Transform GemBoardCenterEffectPoint;

    public Transform[] WorldBossCenterEffectPoint;
    public Transform[] WorldBossCenterStrikePoint;//近战位置

    /// <summary>
    /// In a world-boss battle each read picks one of WorldBossCenterEffectPoint at random
    /// (Random.Range with int bounds excludes the upper bound), so two reads can return different
    /// points; other battle types always get the single normal-enemy point.
    /// </summary>
    public Transform AllEnemyCenterEffectPoint
    {
        get
        {
            if (BattleDataMgr.Data.BattleType == BATTLE_TYPE.PVE_WORLD_BOSS)
            {
                return WorldBossCenterEffectPoint[UnityEngine.Random.Range(0, WorldBossCenterEffectPoint.Length)];
            }
            else
                return AllNormalEnemyCenterEffectPoint;
        }
    }

    /// <summary>
    /// Picked at random on each read, like AllEnemyCenterEffectPoint but independently of it, so
    /// the strike point and the effect point may come from different entries.
    /// </summary>
    public Transform AllEnemyCenterStrikePoint
    {
        get
        {
            if (BattleDataMgr.Data.BattleType == BATTLE_TYPE.PVE_WORLD_BOSS)
            {
                return WorldBossCenterStrikePoint[UnityEngine.Random.Range(0, WorldBossCenterStrikePoint.Length)];
            }
            else
                return AllNormalEnemyCenterStrikePoint;
        }
    }

    #endregion

    #region 成员变量

    BattleSlider mBigBattleSlider;

    /// <summary>
    /// Gem icon size, slot cell size and number of cells per side; BuildGem and all the board scans
    /// read these, so they must be set through the properties before gems are built or matched.
    /// </summary>
    float mGemSize;
    float mGemGridSize;
    int mGemMatrixSize;

    Transform[,] mGridArray;
    /// <summary>
    /// Indexed [first, second], and the match scan maps cell (x, y) to the flat index x + y ×
    /// GemMatrixSize.
    /// </summary>
    GemSlot[,] mGemArray;

    #endregion

    #region 战斗

    battle.Battle mBattle;

    #endregion

    #region 调试
    
    /// <summary>
    /// Counts loop iterations during one BuildCrushGemIndexList call; it is reset at the start of
    /// that call and written to the log at the end.
    /// </summary>
    int mOperateTimes = 0;

    #endregion

    #region 内部逻辑

    public float GemSize7x7 = 80;
    public float GemSize8x8 = 74;

    public float GemGridSize7x7 = 86;
    public float GemGridSize8x8 = 80;
    public float GemGridInterval = 5;

    public Vector2 GemBoardBackOffset = new Vector2(33, 13);

    /// <summary>
    /// Deactivated gems waiting for reuse; RetrieveGem takes from the front and AddDestroyedGem
    /// appends, so reuse is first in, first out.
    /// </summary>
    List<GemSlot> mGemDestroyedPool = new List<GemSlot>();

    #endregion

    #region 属性

    public BattleSlider BigBattleSlider
    {
        set { mBigBattleSlider = value; }
        get { return mBigBattleSlider; }
    }

    public float GemSize
    {
        set { mGemSize = value; }
        get { return mGemSize; }
    }

    public float GemGridSize
    {
        set { mGemGridSize = value; }
        get { return mGemGridSize; }
    }

    public int GemMatrixSize
    {
        set { mGemMatrixSize = value; }
        get { return mGemMatrixSize; }
    }

    public Transform[,] GridArray
    {
        set { mGridArray = value; }
        get { return mGridArray; }
    }

    public GemSlot[,] GemArray
    {
        set { mGemArray = value; }
        get { return mGemArray; }
    }

    /// <summary>
    /// Write-only; the stored battle is passed to the pause panel when the setting button is
    /// clicked.
    /// </summary>
    public battle.Battle Battle
    {
        set { mBattle = value; }
    }

    #endregion

    #region 继承函数

    protected override void OnStart()
    {
        SettingBtn.onClick.AddListener(OnSettingClick);
        SpeedBtn.onClick.AddListener(OnSpeedClick);

        // In a newbie battle the auto toggle is locked; its data carries the alert text that
        // OnAutoLocked shows when onLocked fires.
        AutoToggle.isLocked = BattleDataMgr.Data.IsNewbieBattle;
        AutoToggle.data = DbcManager.GetUIText(UIText.alert_cannot_auto_newbie_battle);
        AutoToggle.onValueChanged.AddListener(OnAutoChanged);
        AutoToggle.onLocked.AddListener(OnAutoLocked);

        Background.gameObject.SetActive(true);

        string name = common.Logic.GetBattleBgName(BattleDataMgr.Data.BattleType);
        Background.sprite = common.Logic.LoadSprite("Prefab/Image", name);

        // The mini chat is hidden only in world-boss battles.
        MiniChat.gameObject.SetActive(BATTLE_TYPE.PVE_WORLD_BOSS != BattleDataMgr.Data.BattleType);
    }

    #endregion

    #region 宝石表现
    /// <summary>
    /// 构建宝石对象池
    /// </summary>
    GemSlot BuildGem()
    {
        UnityEngine.Object obj = ResourceManager.Load("Prefab/Battle/Main", "GemSlot");
        GameObject gemGameObject = Instantiate(obj) as GameObject;

        GemSlot gemSlot = gemGameObject.GetComponent<GemSlot>();
        // SetParent keeps the world-space transform by default, so localScale is reset afterwards
        // to undo any scale change from reparenting.
        gemSlot.SlotRectTrans.SetParent(GemParent);
        gemSlot.SlotRectTrans.localScale = Vector3.one;

        // 设置槽位大小
        Vector2 size;
        // The slot is one grid cell plus the interval: a grid size of 80 with the default interval
        // of 5 gives an 85-unit square, while the icon inside uses the smaller gem size.
        size.x = size.y = mGemGridSize + GemGridInterval;
        gemSlot.SlotRectTrans.sizeDelta = size;

        // 设置宝石大小
        size.x = size.y = mGemSize;
        gemSlot.Icon.rectTransform.sizeDelta = size;

        return gemSlot;
    }

    /// <summary>
    /// 从对象池中获得宝石
    /// </summary>
    public GemSlot RetrieveGem(MANA manaType, Vector2 anchoredPosition)
    {
        GemSlot gemSlot;
        // Pooled slots are reused first; a new prefab instance is built only when the pool is
        // empty.
        if (mGemDestroyedPool.Count > 0)
        {
            gemSlot = mGemDestroyedPool[0];
            mGemDestroyedPool.RemoveAt(0);
            gemSlot.gameObject.SetActive(true);
        }
        else
        {
            gemSlot = BuildGem();
        }

        // Type and position are set on both paths, so a reused slot keeps neither from its
        // previous use.
        gemSlot.ManaType = manaType;
        gemSlot.SlotRectTrans.anchoredPosition = anchoredPosition;

        return gemSlot;
    }

    public void AddDestroyedGem(GemSlot gem)
    {
        // Resets what the match and destroy effects may have changed, including the half scale
        // that BuildCrushGemIndexList puts on matched gems. It also rewinds the animator to the
        // first frame of idle before the gem is hidden and pooled.
        gem.Icon.transform.localScale = Vector3.one;
        gem.transform.localScale = Vector3.one;
        gem.Icon.color = Color.white;
        gem.AnimatorCtrl.Play("idle", 0, 0);
        gem.gameObject.SetActive(false);
        mGemDestroyedPool.Add(gem);
    }
    #endregion

    #region 卡牌战场初始化

    public RectTransform[] GetAllyCardParent(FORMATION_TYPE type)
    {
        switch (type)
        {
            case FORMATION_TYPE.NORMAL_3_CENTER_ALIGNMENT:
                return Ally3CardCenterParent;
            case FORMATION_TYPE.NORMAL_4:
            // Both four-card formations share one anchor array.
            case FORMATION_TYPE.NORMAL_4_ARENA:
                return Ally4CardParent;
            case FORMATION_TYPE.NORMAL_5:
                return Ally5CardParent;
            case FORMATION_TYPE.THUMBNAIL_20:
                return Ally20CardParent;
            default:
                {
                    Debugger.LogError("己方战斗阵容类型未处理：" + type);
                    return Enemy5CardParent;
                }
        }
    }

    public RectTransform[] GetEnemyCardParent(FORMATION_TYPE type)
    {
        switch (type)
        {
            case FORMATION_TYPE.NORMAL_3_CENTER_ALIGNMENT:
                return Enemy3CardCenterParent;
            case FORMATION_TYPE.NORMAL_4:
            case FORMATION_TYPE.NORMAL_4_ARENA:
                return Enemy4CardParent;
            case FORMATION_TYPE.NORMAL_5:
                return Enemy5CardParent;
            case FORMATION_TYPE.SMALL_BOSS_3:
                return SmallBoss3CardParent;
            case FORMATION_TYPE.SMALL_BOSS_5:
                return SmallBoss5CardParent;
            case FORMATION_TYPE.DOUBLE_SMALL_BOSS_4:
                return DoubleBoss4CardParent;
            case FORMATION_TYPE.THREE_SMALL_BOSS_INIT_ONE:
                return ThreeSmallBossInit1CardParent;
            case FORMATION_TYPE.BIG_BOSS_WITH_TWO_CRYSTAL:
                return BigBossWithCrystalParent;
            case FORMATION_TYPE.BIG_BOSS_WITH_PUPPET:
                return BigBossWithPuppetParent;
            case FORMATION_TYPE.WORLD_BOSS:
                return WorldBossParent;
            // Formations not listed log an error and fall back to the five-enemy anchor array.
            default:
                {
                    Debugger.LogError("敌方战斗阵容类型未处理：" + type);
                    return Enemy5CardParent;
                }
        }
    }

    #endregion

    #region 按钮事件

    void OnSettingClick()
    {
        // The pause panel is not opened once the battle has ended.
        if (BattleDataMgr.IsBattleEnd)
        {
            return;
        }
        
        GameUI.Open(PanelId.battle_pause, mBattle, SettingBtn.transform, BattleSettingPoint.position);
    }

    void OnSpeedClick()
    {
        // Reads the saved multiplier rather than the live one and cycles 1 → 2 → 3 → 1. The result
        // is applied, saved, and selects the button sprite whose name ends in that number.
        int speed = GamePrefs.GetBattleSpeedMultiplier();
        speed++;
        if (speed > 3)
        {
            speed = 1;
        }

        BattleDataMgr.SpeedMultiplier = speed;
        GamePrefs.SaveBattleSpeedMultiplier(speed);

        SpeedBtn.image.sprite = Logic.LoadSprite("Prefab/Icon/Battle", "battle_speed_button_state_" + speed);
    }

    void OnAutoChanged(bool val, object data)
    {
        BattleDataMgr.IsAutoFight = val;
        // Turning auto on ends any manual takeover; turning it off clears the focus target by
        // setting it to 0.
        if (BattleDataMgr.IsAutoFight)
        {
            BattleDataMgr.IsTakeover = false;
        }
        else
        {
            BattleDataMgr.FocusTargetId = 0;
        }
        // The preference is saved only outside arena duel, arena NPC, arena revenge and guild
        // battles, so in those modes the toggle changes auto for this battle without altering the
        // stored setting.
        if (BattleDataMgr.Data.BattleType != BATTLE_TYPE.PVE_ARENA_DUEL &&
            BattleDataMgr.Data.BattleType != BATTLE_TYPE.PVE_ARENA_NPC &&
            BattleDataMgr.Data.BattleType != BATTLE_TYPE.PVE_ARENA_REVENGE &&
            BattleDataMgr.Data.BattleType != BATTLE_TYPE.PVE_GUILD_BATTLE)
        {
            GamePrefs.SaveBattleAutoFight(val);
        }
    }

    void OnAutoLocked(object data)
    {
        GameUI.Open(PanelId.alert, data as string);
    }

    #endregion

    #region 宝石匹配逻辑

    /// <summary>
    /// Collects row runs and column runs that cross into one connected match. Keys are positions in
    /// the row-run and column-run lists built by GetCrushGemIndexList, not board coordinates;
    /// values are the runs' flat gem indices.
    /// </summary>
    private class CrushGroup
    {
        //key 行索引  value 值索引
        public Dictionary<int, List<int>> Id2RowGemIndexList = new Dictionary<int, List<int>>();
        //key 列索引  value 值索引
        public Dictionary<int, List<int>> Id2ColumnGemIndexList = new Dictionary<int, List<int>>();
    }

    /// <summary>
    /// 随机数字但不是某些数字
    /// </summary>
    private MANA RandomGemTypeExceptType(MANA manaType)
    {
        // Gathers every mana type from LIGHT up to, but not including, MANA_MAX except the given
        // one, and picks one of them uniformly.
        List<MANA> exceptTypeList = new List<MANA>();

        for (MANA i = MANA.LIGHT; i < MANA.MANA_MAX; ++i)
        {
            if (i != manaType)
            {
                exceptTypeList.Add(i);
            }
        }

        int index = UnityEngine.Random.Range(0, exceptTypeList.Count);

        return exceptTypeList[index];
    }

    /// <summary>
    /// 判断随机数字但不是某些数字
    /// </summary>
    /// <param object="gemType1">宝石类型1</param>
    /// <param object="gemType2">宝石类型2</param>
    private MANA RandomGemTypeExceptType(MANA gemType1, MANA gemType2)
    {
        // Like the one-type overload, but it excludes two types; RandomGemMap uses it when both
        // the left pair and the upper pair match. If the two types are equal, only that one type
        // is left out.
        List<MANA> exceptTypeList = new List<MANA>();

        for (MANA i = MANA.LIGHT; i < MANA.MANA_MAX; ++i)
        {
            if (i != gemType1 && i != gemType2)
            {
                exceptTypeList.Add(i);
            }
        }

        int index = UnityEngine.Random.Range(0, exceptTypeList.Count);

        return exceptTypeList[index];
    }

    /// <summary>
    /// 判断宝石死地图
    /// </summary>
    bool IsMapDead(List<MANA> list)
    {
        // Looks for a pair of equal gems plus a third gem of the same type that one swap away
        // would complete a line; the first such pattern returns false (not dead). The index is j +
        // i × size, so i is the row and j the column.
        for (int i = 0; i < mGemMatrixSize; ++i)
        {
            for (int j = 0; j < mGemMatrixSize; ++j)
            {
                MANA targetMana = list[j + i * mGemMatrixSize];

                // X - - O
                if (j + 1 < mGemMatrixSize && list[(j + 1) + i * mGemMatrixSize] == targetMana)
                {
                    // O - - O - -
                    if (j - 2 >= 0 && list[(j - 2) + i * mGemMatrixSize] == targetMana)
                    {
                        return false;
                    }

                    //	O X - O
                    //	-	  O
                    if (j - 1 >= 0 && i - 1 >= 0 && list[(j -1) + (i -1) * mGemMatrixSize] == targetMana)
                    {
                        return false;
                    }

                    //	-	O
                    //	O X - O
                    if (j - 1 >= 0 && i + 1 < mGemMatrixSize && list[(j - 1) + (i + 1) * mGemMatrixSize] == targetMana)
                    {
                        return false;
                    }

                    //	-   O
                    //	O X - O
                    if (j + 2 < mGemMatrixSize && i - 1 >= 0 && list[(j + 2) + (i - 1) * mGemMatrixSize] == targetMana)
                    {
                        return false;
                    }

                    //	-   O
                    //	O X - O
                    if (j + 2 < mGemMatrixSize && i + 1 < mGemMatrixSize && list[(j + 2) + (i + 1) * mGemMatrixSize] == targetMana)
                    {
                        return false;
                    }

                    // X - - O
                    if (j + 3 < mGemMatrixSize && list[(j + 3) + i * mGemMatrixSize] == targetMana)
                    {
                        return false;
                    }
                }

                // X
                // -
                // -
                // O
                if (i + 1 < mGemMatrixSize && list[j + (i + 1) * mGemMatrixSize] == targetMana)
                {
                    // O
                    // -
                    // -
                    // O
                    // X
                    if (i - 2 >= 0 && list[j + (i - 2) * mGemMatrixSize] == targetMana)
                    {
                        return false;
                    }

                    // -    O
                    // O X
                    // -
                    // -
                    // O
                    if (j - 1 >= 0 && i - 1 >= 0 && list[(j - 1) + (i - 1) * mGemMatrixSize] == targetMana)
                    {
                        return false;
                    }

                    // O    -
                    // - X O
                    // -
                    // -
                    // O
                    if (j + 1 < mGemMatrixSize && i - 1 >= 0 && list[(j + 1) + (i - 1) * mGemMatrixSize] == targetMana)
                    {
                        return false;
                    }

                    // O     O
                    //  X
                    // -
                    //  -
                    // O
                    if (j - 1 >= 0 && (i + 2) < mGemMatrixSize && list[(j - 1) + (i + 2) * mGemMatrixSize] == targetMana)
                    {
                        return false;
                    }

                    // -    O
                    // O X
                    // -
                    // -
                    // O
                    if (j + 1 < mGemMatrixSize && (i + 2) < mGemMatrixSize && list[(j + 1) + (i + 2) * mGemMatrixSize] == targetMana)
                    {
                        return false;
                    }

                    // X
                    // -
                    // -
                    // O
                    if ((i + 3) < mGemMatrixSize && list[j + (i + 3) * mGemMatrixSize] == targetMana)
                    {
                        return false;
                    }
                }
            }
        }

        // Reached only when no checked pattern matched anywhere on the board.
        Debugger.Log("生成了宝石死地图");
        return true;
    }

    /// <summary>
    /// 随机生成宝石地图
    /// </summary>
    List<MANA> RandomGemMap()
    {
        bool b;
        bool c;

        List<MANA> list = new List<MANA>();

        for (int i = 0; i < mGemMatrixSize; ++i)
        {
            for (int j = 0; j < mGemMatrixSize; ++j)
            {
                // b is true when the two gems to the left already match, and c when the two above
                // match; the new gem then avoids that type, so no three forms while the board
                // fills. For example, if the left two are both type A, the new gem may be any type
                // but A.
                if (j >= 2 && list[(j - 1) + i * mGemMatrixSize] == list[(j - 2) + i * mGemMatrixSize])
                    b = true;
                else
                    b = false;

                if (i >= 2 && list[j + (i - 1) * mGemMatrixSize] == list[j + (i - 2) * mGemMatrixSize])
                    c = true;
                else
                    c = false;

                MANA type;
                if (!b && !c)
                {
                    // Random.Range with int bounds excludes MANA_MAX, so any type from LIGHT up to
                    // the last one can come out.
                    type = (MANA)(UnityEngine.Random.Range((int)(MANA.LIGHT), (int)(MANA.MANA_MAX)));
                }
                else if (b && !c)
                {
                    type = RandomGemTypeExceptType(list[j - 1 + i * mGemMatrixSize]);
                }
                else if (!b && c)
                {
                    type = RandomGemTypeExceptType(list[j + (i - 1) * mGemMatrixSize]);
                }
                else
                {
                    type = RandomGemTypeExceptType(list[(j - 1) + i * mGemMatrixSize], list[j + (i - 1) * mGemMatrixSize]);
                }

                list.Add(type);
            }
        }

        return list;
    }

    /// <summary>
    /// 随机生成不是死地图的宝石地图  保证游戏可进行
    /// </summary>
    List<MANA> RandomValidGemMap()
    {
        // Generates whole boards until IsMapDead finds a move; RandomGemMap already keeps each
        // attempt free of threes.
        while (true)
        {
            List<MANA> list = RandomGemMap();

            if (!IsMapDead(list))
                return list;
        }
    }


    /// <summary>
    /// 获得行 列匹配同颜色宝石列表
    /// </summary>
    void GetCrushGemIndexList(List<List<int>> rowCrushGemIndexList, List<List<int>> columnCrushGemIndexList)
    {
        int i, j;

        List<int> recordCrushIndexList = new List<int>();

        // First pass: for each j, walks i along the first array index and records runs of one
        // type. A run is kept when it reaches three or more, either at a type change or at the end
        // of the line, and goes into rowCrushGemIndexList as flat indices i + j × size.
        for (j = 0; j < mGemMatrixSize; j++)
        {
            mOperateTimes++;

            MANA curColor = mGemArray[0, j].ManaType;
            recordCrushIndexList.Clear();
            // j × size is the flat index of cell (0, j), where the first run of this line starts.
            recordCrushIndexList.Add(j * mGemMatrixSize);

            for (i = 1; i < mGemMatrixSize; i++)
            {
                mOperateTimes++;

                if (curColor == mGemArray[i, j].ManaType)
                {
                    recordCrushIndexList.Add(i + j * mGemMatrixSize);
                }
                else
                {
                    if (recordCrushIndexList.Count >= 3)
                    {
                        // A copy is stored because recordCrushIndexList is cleared and reused for
                        // the next run.
                        rowCrushGemIndexList.Add(new List<int>(recordCrushIndexList));
                    }

                    curColor = mGemArray[i, j].ManaType;
                    recordCrushIndexList.Clear();
                    recordCrushIndexList.Add(i + j * mGemMatrixSize);
                }
            }

            if (recordCrushIndexList.Count >= 3)
            {
                rowCrushGemIndexList.Add(new List<int>(recordCrushIndexList));
            }
        }

        // Second pass does the same along the second index for each i and fills
        // columnCrushGemIndexList; the index i here is cell (i, 0).
        for (i = 0; i < mGemMatrixSize; i++)
        {
            mOperateTimes++;

            MANA curColor = mGemArray[i, 0].ManaType;
            recordCrushIndexList.Clear();
            recordCrushIndexList.Add(i);

            for (j = 1; j < mGemMatrixSize; j++)
            {
                mOperateTimes++;

                if (curColor == mGemArray[i, j].ManaType)
                {
                    recordCrushIndexList.Add(i + j * mGemMatrixSize);
                }
                else
                {
                    if (recordCrushIndexList.Count >= 3)
                    {
                        columnCrushGemIndexList.Add(new List<int>(recordCrushIndexList));
                    }

                    curColor = mGemArray[i, j].ManaType;
                    recordCrushIndexList.Clear();
                    recordCrushIndexList.Add(i + j * mGemMatrixSize);
                }
            }

            if (recordCrushIndexList.Count >= 3)
            {
                columnCrushGemIndexList.Add(new List<int>(recordCrushIndexList));
            }
        }
    }

    /// <summary>
    /// 获取行匹配宝石列表所属组
    /// </summary>
    CrushGroup GetRowIndexListBelongGroup(List<CrushGroup> crushGroupList, int rowListIndex)
    {
        for (int i = 0; i < crushGroupList.Count; i++)
        {
            mOperateTimes++;

            if (crushGroupList[i].Id2RowGemIndexList.ContainsKey(rowListIndex))
            {
                return crushGroupList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// 获取列匹配宝石列表所属组
    /// </summary>
    CrushGroup GetColumnIndexListBelongGroup(List<CrushGroup> crushGroupList, int columnListIndex)
    {
        for (int i = 0; i < crushGroupList.Count; i++)
        {
            mOperateTimes++;

            if (crushGroupList[i].Id2ColumnGemIndexList.ContainsKey(columnListIndex))
            {
                return crushGroupList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// 构建匹配列表
    /// </summary>
    List<List<int>> BuildCrushGemIndexList()
    {
        mOperateTimes = 0;

        List<List<int>> rowCrushGemIndexList = new List<List<int>>();
        List<List<int>> columnCrushGemIndexList = new List<List<int>>();

        GetCrushGemIndexList(rowCrushGemIndexList, columnCrushGemIndexList);

        int i, j;
        for (i = 0; i < rowCrushGemIndexList.Count; i++)
        {
            for (j = 0; j < rowCrushGemIndexList[i].Count; j++)
            {
                // Every matched gem, whether in a row or a column run, is shrunk to half scale;
                // AddDestroyedGem restores scale one when the gem is pooled.
                mGemArray[rowCrushGemIndexList[i][j] % mGemMatrixSize, rowCrushGemIndexList[i][j] / mGemMatrixSize].transform.localScale = Vector3.one * 0.5f;
            }
        }

        for (i = 0; i < columnCrushGemIndexList.Count; i++)
        {
            for (j = 0; j < columnCrushGemIndexList[i].Count; j++)
            {
                mGemArray[columnCrushGemIndexList[i][j] % mGemMatrixSize, columnCrushGemIndexList[i][j] / mGemMatrixSize].transform.localScale = Vector3.one * 0.5f;
            }
        }

        List<List<int>> crushGemIndexList = new List<List<int>>();

        // With only one kind of run present nothing can cross, so the runs are returned as found.
        if (rowCrushGemIndexList.Count == 0)
        {
            for (i = 0; i < columnCrushGemIndexList.Count; i++)
            {
                crushGemIndexList.Add(columnCrushGemIndexList[i]);
            }
        }
        else if (columnCrushGemIndexList.Count == 0)
        {
            for (i = 0; i < rowCrushGemIndexList.Count; i++)
            {
                crushGemIndexList.Add(rowCrushGemIndexList[i]);
            }
        }
        else
        {
            // Each group joins row and column runs that cross, directly or through other runs in
            // the same group.
            List<CrushGroup> crushGroupList = new List<CrushGroup>();
            int rowFirstIndex = 0, rowLastIndex = 0, rowIndex = 0, columnFirstIndex = 0, columnMinIndex = 0, columnMaxIndex = 0;
            bool isFind;

            // Every row run is compared with every column run, so the work grows with the product
            // of their counts.
            for (i = 0; i < rowCrushGemIndexList.Count; i++)
            {
                mOperateTimes++;

                isFind = false;
                // For a row run, % size gives its first and last positions and / size its shared
                // line. For a column run, % size gives its shared position and / size its first
                // and last line. Runs are stored in increasing index order, so their first and
                // last entries are the ends.
                rowFirstIndex = rowCrushGemIndexList[i][0] % mGemMatrixSize;
                rowLastIndex = rowCrushGemIndexList[i][rowCrushGemIndexList[i].Count - 1] % mGemMatrixSize;
                rowIndex = rowCrushGemIndexList[i][0] / mGemMatrixSize;

                for (j = 0; j < columnCrushGemIndexList.Count; j++)
                {
                    mOperateTimes++;

                    columnFirstIndex = columnCrushGemIndexList[j][0] % mGemMatrixSize;
                    columnMinIndex = columnCrushGemIndexList[j][0] / mGemMatrixSize;
                    columnMaxIndex = columnCrushGemIndexList[j][columnCrushGemIndexList[j].Count - 1] / mGemMatrixSize;

                    if (columnFirstIndex >= rowFirstIndex && columnFirstIndex <= rowLastIndex && columnMinIndex <= rowIndex && columnMaxIndex >= rowIndex)
                    {
                        isFind = true;

                        // A column already in a group pulls this row into that group. Otherwise it
                        // joins the row's group, or a new group is made. If the row already sits
                        // in another group, that group is merged into the column's group.
                        CrushGroup columnCrushGroup = GetColumnIndexListBelongGroup(crushGroupList, j);
                        if (columnCrushGroup == null)
                        {
                            CrushGroup rowCrushGroup = GetRowIndexListBelongGroup(crushGroupList, i);

                            if (rowCrushGroup == null)
                            {
                                CrushGroup addGroup = new CrushGroup();
                                addGroup.Id2RowGemIndexList.Add(i, rowCrushGemIndexList[i]);
                                addGroup.Id2ColumnGemIndexList.Add(j, columnCrushGemIndexList[j]);
                                crushGroupList.Add(addGroup);
                            }
                            else
                            {
                                rowCrushGroup.Id2ColumnGemIndexList.Add(j, columnCrushGemIndexList[j]);
                            }
                        }
                        else if (!columnCrushGroup.Id2RowGemIndexList.ContainsKey(i))
                        {
                            CrushGroup rowCrushGroup = GetRowIndexListBelongGroup(crushGroupList, i);
                            if (rowCrushGroup == null)
                            {
                                columnCrushGroup.Id2RowGemIndexList.Add(i, rowCrushGemIndexList[i]);
                            }
                            else
                            {
                                // Each row and column run is kept in at most one group, so the
                                // merged keys never collide; Dictionary.Add would throw on a
                                // duplicate key.
                                foreach (KeyValuePair<int, List<int>> pair in rowCrushGroup.Id2RowGemIndexList)
                                {
                                    columnCrushGroup.Id2RowGemIndexList.Add(pair.Key, pair.Value);
                                }
                                foreach (KeyValuePair<int, List<int>> pair in rowCrushGroup.Id2ColumnGemIndexList)
                                {
                                    columnCrushGroup.Id2ColumnGemIndexList.Add(pair.Key, pair.Value);
                                }
                                crushGroupList.Remove(rowCrushGroup);
                            }
                        }
                    }
                }

                // A row run that crosses no column run is a match on its own.
                if (!isFind)
                {
                    crushGemIndexList.Add(rowCrushGemIndexList[i]);
                }
            }

            for (i = 0; i < columnCrushGemIndexList.Count; i++)
            {
                mOperateTimes++;

                // Column runs that belong to no group are likewise matches on their own.
                if (GetColumnIndexListBelongGroup(crushGroupList, i) == null)
                {
                    crushGemIndexList.Add(columnCrushGemIndexList[i]);
                }
            }

            for (i = 0; i < crushGroupList.Count; i++)
            {
                mOperateTimes++;

                // Row cells are added first, then the column cells not already in the list.
                List<int> combineCrushList = new List<int>();

                foreach (KeyValuePair<int, List<int>> pair in crushGroupList[i].Id2RowGemIndexList)
                {
                    mOperateTimes++;

                    for (j = 0; j < pair.Value.Count; j++)
                    {
                        mOperateTimes++;

                        combineCrushList.Add(pair.Value[j]);
                    }
                }

                foreach (KeyValuePair<int, List<int>> pair in crushGroupList[i].Id2ColumnGemIndexList)
                {
                    mOperateTimes++;

                    for (j = 0; j < pair.Value.Count; j++)
                    {
                        mOperateTimes++;

                        // A crossing cell appears in both a row run and a column run, so column
                        // cells already added are skipped; in the example above the combined match
                        // has 5 gems, not 6.
                        if (!combineCrushList.Contains(pair.Value[j]))
                        {
                            combineCrushList.Add(pair.Value[j]);
                        }
                    }
                }

                crushGemIndexList.Add(combineCrushList);
            }
        }

        Debugger.Log("查找匹配次数：" + mOperateTimes);

        return crushGemIndexList;
    }

    #endregion
}
