/*
 * Drives a horizontally scrolling world map whose toggles (arena, dungeon, tower, guild battle
 * island, world boss, chapters) gate entry to sub-panels and scroll the chosen area to a fixed
 * anchor point. OnStart wires buttons and server events, measures the map's scroll bounds and the
 * extra width the content may need, then calls the OnOpen overload that matches the panel's
 * argument count. SetContentAnchoredPosition jumps instantly and StartMoveMap animates through
 * mScrollMover, which LateUpdate advances each frame. Both either widen the content or switch the
 * ScrollRect off, and OnPanelClose restores the original size, elasticity and clamping when a
 * sub-panel closes.
 */
using pb;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using garravex;
using common;
using static Data;
using commdef;

/// <summary>
/// Owns the map toggles, the energy and ticket readouts and a reusable row of activity slots, and
/// rebuilds them from PlayerDataMgr whenever the server pushes user or activity updates.
/// </summary>
public class PanelMap : PanelNormal
{
    /// <summary>
    /// Orders subactivities by ascending Type; equal types compare as 0, and List.Sort is not
    /// stable, so their relative order may change.
    /// </summary>
    private class SubactivityCompare : IComparer<GameActivityInfo.SubactivityInfo>
    {
        public int Compare(GameActivityInfo.SubactivityInfo a, GameActivityInfo.SubactivityInfo b)
        {
            if (a.Type < b.Type)
            {
                return -1;
            }
            if (a.Type > b.Type)
            {
                return 1;
            }
            return 0;
        }
    }
    /// <summary>
    /// Payload for OnOpen(PanelId, object) with PanelId.chapter; ChapterId is matched against each
    /// ChapterCheck.ChapterId.
    /// </summary>
    public class ChapterJump
    {
        public int ChapterId;
    }
    /// <summary>
    /// Payload for the arena jump; TableId and ScrollPosition are passed on to the arena panel only
    /// when no weekly settlement is pending.
    /// </summary>
    public class ArenaJump
    {
        public PanelTableId TableId;
        public float ScrollPosition;
    }
    /// <summary>
    /// Payload for the dungeon jump; TableId is passed on to the dungeon panel.
    /// </summary>
    public class DungeonJump
    {
        public PanelTableId TableId;
    }
    public MiniChat MiniChat;
    public ScrollRect MapScroll;
    public Image Map;
    public ArenaCheck ArenaCheck;
    public DungeonCheck DungeonCheck;
    public TowerCheck TowerCheck;
    public GuildBattleCheck GuildBattleCheck;
    public WorldBossCheck WorldBossCheck;
    /// <summary>
    /// Only the first DbcManager.Chapter.Length - 1 entries are shown and clickable; the remaining
    /// entries are hidden in OnStart.
    /// </summary>
    public ChapterCheck[] ChapterChecks;
    public RectTransform ArenaAnchoredPoint;
    public RectTransform DungeonAnchoredPoint;
    public RectTransform TowerAnchoredPoint;
    public RectTransform ChapterAnchoredPoint;
    /// <summary>
    /// Target position for the rightmost area, used to work out whether, and by how much, the
    /// content must grow to let that area reach it.
    /// </summary>
    public RectTransform LastAreaAnchoredPoint;
    public RectTransform ActivitySlotParent;
    public Text Energy;
    public Text EnergyCountdownText;
    public Text ArenaTicket;
    public Text ArenaTicketCountdownText;
    public Button MapBtn;
    public Button EnergyCountdownBtn;
    public Button CloseBtn;

    /// <summary>
    /// ShortCountdown components are added at runtime in OnStart; an ExpiredUtc of 0 is written
    /// when the stat is full.
    /// </summary>
    private Countdown mEnergyCountdown;
    private Countdown mArenaTicketCountdown;
    /// <summary>
    /// Slots are matched by index to the sorted subactivity list, and are reused, added or
    /// destroyed so the two counts stay equal.
    /// </summary>
    private List<OpeningActivitySlot> mActivitySlotList = new List<OpeningActivitySlot>();
    private ScrollMover mScrollMover;
    /// <summary>
    /// While true, LateUpdate clamps the content's x to [mContentPositionXMin,
    /// mContentPositionXMax]; a move that disables the ScrollRect clears it, and OnPanelClose sets
    /// it again.
    /// </summary>
    private bool mCheckMapPosition;
    /// <summary>
    /// Content size captured once in OnStart; each expansion adds to this base rather than to the
    /// current size, so repeated moves never widen the content more than once.
    /// </summary>
    private Vector2 mContentSizeDelta;
    /// <summary>
    /// Scratch vector reused by LateUpdate so only x is changed and y is preserved.
    /// </summary>
    private Vector2 mContentPosition;
    private float mContentPositionXMin;
    private float mContentPositionXMax;
    /// <summary>
    /// Extra width added to the content's sizeDelta.x when the target area could otherwise not
    /// reach its anchor.
    /// </summary>
    private float mContentExpandSize;
    /// <summary>
    /// The area toggle with the largest anchored x, found once in OnStart.
    /// </summary>
    private RectTransform mLastAreaRect;

    /// <summary>
    /// Advances any running map animation first, then clamps x, so both dragging and the mover's
    /// output are held inside the bounds; with max 100 and x 130, x is reset to 100.
    /// </summary>
    void LateUpdate()
    {
        if (null != mScrollMover)
        {
            mScrollMover.FrameProcess();
        }
        if (mCheckMapPosition)
        {
            if (MapScroll.content.anchoredPosition.x > mContentPositionXMax)
            {
                mContentPosition = MapScroll.content.anchoredPosition;
                mContentPosition.x = mContentPositionXMax;
                MapScroll.content.anchoredPosition = mContentPosition;
            }
            else if (MapScroll.content.anchoredPosition.x < mContentPositionXMin)
            {
                mContentPosition = MapScroll.content.anchoredPosition;
                mContentPosition.x = mContentPositionXMin;
                MapScroll.content.anchoredPosition = mContentPosition;
            }
        }
    }

    protected override void OnDestroyed()
    {

    }

    protected override void OnStart()
    {
        // A closed sub-panel triggers OnPanelClose, which undoes the scroll changes made while
        // that sub-panel was open.
        RegisterGlobalEvent<PanelId>(GameEvent.PanelClose, OnPanelClose);
        RegisterProtocolEvent<user.S_UPDATE>(OPCODE.USER_S_UPDATE, OnUserUpdate);
        RegisterProtocolEvent<activity.S_GAME_ACTIVITY_UPDATE>(OPCODE.ACTIVITY_S_GAME_ACTIVITY_UPDATE, OnActivityUpdate);

        MiniChat.gameObject.SetActive(true);
        EnergyCountdownText.gameObject.SetActive(true);
        ArenaTicketCountdownText.gameObject.SetActive(true);
        mEnergyCountdown = EnergyCountdownText.gameObject.AddComponent<ShortCountdown>();
        mArenaTicketCountdown = ArenaTicketCountdownText.gameObject.AddComponent<ShortCountdown>();
        MapBtn.onClick.AddListener(OnMapClick);
        EnergyCountdownBtn.onClick.AddListener(OnEnergyCountdownClick);
        CloseBtn.onClick.AddListener(OnCloseClick);
        ArenaCheck.SetName(DbcManager.GetUIText(UIText.text_arena));
        DungeonCheck.SetName(DbcManager.GetUIText(UIText.text_dungeon));
        TowerCheck.SetName(DbcManager.GetUIText(UIText.text_tower));
        GuildBattleCheck.SetName(DbcManager.GetUIText(UIText.text_guild_battle_island));
        WorldBossCheck.SetName(DbcManager.GetUIText(UIText.text_world_boss));
        ArenaCheck.onClick.AddListener(OnArenaClick);
        DungeonCheck.onClick.AddListener(OnDungeonClick);
        TowerCheck.onClick.AddListener(OnTowerClick);
        GuildBattleCheck.onClick.AddListener(OnGuildBattleClick);
        WorldBossCheck.onClick.AddListener(OnWorldBossClick);
        // Only the world boss toggle is hidden when its function is closed; the other toggles stay
        // visible and show an alert on click instead.
        WorldBossCheck.gameObject.SetActive(Logic.IsFunctionOpened(FunctionType.world_boss));
        mCheckMapPosition = true;
        mContentSizeDelta = MapScroll.content.sizeDelta;
        // Lowest x keeps the map's right edge in the viewport: with viewport 1280, map width 3000
        // and map x -100, min = 1280 - 3000 + 100 = -1620, and max = |-100| = 100.
        mContentPositionXMin = MapScroll.viewport.rect.width - Map.rectTransform.rect.width - Map.rectTransform.anchoredPosition.x;
        mContentPositionXMax = Mathf.Abs(Map.rectTransform.anchoredPosition.x);
        // Must run before GetContentExpandSize, which reads mLastAreaRect.
        mLastAreaRect = GetLastAreaRect();
        // The move distance passed in is viewport width minus content width, the offset of content
        // scrolled fully left.
        mContentExpandSize = GetContentExpandSize(MapScroll.viewport, MapScroll.viewport.rect.width - MapScroll.content.rect.width);
        // One chapter table row is left out; with 6 rows, 5 chapter buttons are activated.
        int chapterActiveCount = DbcManager.Chapter.Length - 1;
        for (int i = 0; i < ChapterChecks.Length; i++)
        {
            if (i < chapterActiveCount)
            {
                ChapterChecks[i].gameObject.SetActive(true);
                ChapterChecks[i].onClick.AddListener(OnChapterClick);
            }
            else
            {
                ChapterChecks[i].gameObject.SetActive(false);
            }
        }
        // Logs an error when the scene has fewer preset chapter buttons than chapters, leaving the
        // extra chapters without a button.
        if (ChapterChecks.Length < chapterActiveCount)
        {
            Debugger.LogError("预设的章节按钮数量不足，数量：" + chapterActiveCount);
        }
        // Both handlers ignore their message and read PlayerDataMgr, so null fills the initial
        // state; the countdowns above must already exist.
        OnUserUpdate(null);
        OnActivityUpdate(null);
        // Created after the bounds are measured and before OnOpen, since OnOpen can lead to
        // StartMoveMap.
        mScrollMover = new ScrollMover(MapScroll.content, MapScroll.elasticity, false);
        // Two args mean a panel id plus a jump payload, one arg is just a panel id, and none means
        // showing the newest unlocked area.
        if (2 == ArgsLength)
        {
            InvokeArgs<PanelId, object>(OnOpen);
        }
        else if (1 == ArgsLength)
        {
            InvokeArgs<PanelId>(OnOpen);
        }
        else
        {
            OnOpen();
        }
    }

    private void OnOpen()
    {
        //自动打开最新的解锁区域的UI
        Vector3 anchoredPoint = Vector3.zero;
        // Selects the first area the player has unlocked but not yet entered; if none, nothing is
        // selected and the map stays where it is.
        UICheck check = GetNewAreaCheck(out anchoredPoint);
        if (null != check)
        {
            check.isOn = true;
            SetContentAnchoredPosition(check.transform.position, anchoredPoint);
        }
    }

    /// <summary>
    /// Selects and centres the toggle for panelId, opening the sub-panel only when it can be
    /// entered now: arena only without a pending weekly settlement, world boss only while open or
    /// preparing.
    /// </summary>
    private void OnOpen(PanelId panelId)
    {
        UICheck check = null;
        Vector3 anchoredPoint = Vector3.zero;
        switch (panelId)
        {
            case PanelId.arena:
                {
                    check = ArenaCheck;
                    anchoredPoint = ArenaAnchoredPoint.position;
                    if (PlayerDataMgr.User.ArenaInfo.WeeklySettleEndUtc == 0)
                    {
                        GameUI.Open(PanelId.arena);
                    }
                }
                break;
            case PanelId.dungeon:
                {
                    check = DungeonCheck;
                    anchoredPoint = DungeonAnchoredPoint.position;
                    GameUI.Open(PanelId.dungeon);
                }
                break;
            case PanelId.tower:
                {
                    check = TowerCheck;
                    anchoredPoint = TowerAnchoredPoint.position;
                    GameUI.Open(PanelId.tower);
                }
                break;
            case PanelId.guild_battle:
                {
                    check = GuildBattleCheck;
                    // Guild battle only selects and scrolls the map; it opens no sub-panel here
                    // and uses the chapter anchor.
                    anchoredPoint = ChapterAnchoredPoint.position;
                }
                break;
            case PanelId.world_boss:
                {
                    check = WorldBossCheck;
                    anchoredPoint = ChapterAnchoredPoint.position;
                    if (PlayerDataMgr.User.WorldBossInfo.State == WORLD_BOSS_STATE.WBS_OPEN ||
                        PlayerDataMgr.User.WorldBossInfo.State == WORLD_BOSS_STATE.WBS_PREPARE)
                    {
                        GameUI.Open(PanelId.world_boss);
                    }
                }
                break;
            default:
                // Any other id falls back to the newest unlocked area.
                check = GetNewAreaCheck(out anchoredPoint);
                break;
        }
        if (null != check)
        {
            check.isOn = true;
            SetContentAnchoredPosition(check.transform.position, anchoredPoint);
        }
    }

    /// <summary>
    /// obj must be the jump class for panelId (ChapterJump, ArenaJump or DungeonJump), since it is
    /// cast with as and read without a null check.
    /// </summary>
    private void OnOpen(PanelId panelId, object obj)
    {
        UICheck check = null;
        Vector3 anchoredPoint = Vector3.zero;
        switch (panelId)
        {
            case PanelId.chapter:
                {
                    ChapterJump chapterJump = obj as ChapterJump;
                    // A chapter without progress is locked: nothing opens, check stays null and
                    // the map does not move.
                    if (PlayerDataMgr.User.ChapterId2Progress.ContainsKey(chapterJump.ChapterId))
                    {
                        GameUI.Open(PanelId.chapter, chapterJump.ChapterId);
                        // The toggle is the first button whose ChapterId matches; if none matches,
                        // the panel still opens but the map does not scroll.
                        for (int i = 0; i < ChapterChecks.Length; i++)
                        {
                            if (ChapterChecks[i].ChapterId == chapterJump.ChapterId)
                            {
                                check = ChapterChecks[i];
                                anchoredPoint = ChapterAnchoredPoint.position;
                                break;
                            }
                        }
                    }
                }
                break;
            case PanelId.arena:
                {
                    check = ArenaCheck;
                    anchoredPoint = ArenaAnchoredPoint.position;
                    if (PlayerDataMgr.User.ArenaInfo.WeeklySettleEndUtc == 0)
                    {
                        ArenaJump arenaJump = obj as ArenaJump;
                        GameUI.Open(PanelId.arena, arenaJump.TableId, arenaJump.ScrollPosition);
                    }
                }
                break;
            case PanelId.dungeon:
                {
                    check = DungeonCheck;
                    anchoredPoint = DungeonAnchoredPoint.position;
                    DungeonJump dungeonJump = obj as DungeonJump;
                    GameUI.Open(PanelId.dungeon, dungeonJump.TableId);
                }
                break;
            case PanelId.tower:
                {
                    check = TowerCheck;
                    anchoredPoint = TowerAnchoredPoint.position;
                    GameUI.Open(PanelId.tower);
                }
                break;
            // Ids without a case here, guild_battle and world_boss included, fall back to the
            // newest unlocked area.
            default:
                check = GetNewAreaCheck(out anchoredPoint);
                break;
        }
        if (null != check)
        {
            check.isOn = true;
            SetContentAnchoredPosition(check.transform.position, anchoredPoint);
        }
    }
    
    /// <summary>
    /// Restores what the move methods and OnChapterClick changed: original content size, elastic
    /// movement, inertia, the enabled ScrollRect and clamping; closing a guild battle panel
    /// restores nothing.
    /// </summary>
    private void OnPanelClose(PanelId panelId)
    {
        switch (panelId)
        {
            case PanelId.chapter:
            case PanelId.arena:
            case PanelId.dungeon:
            case PanelId.tower:
            case PanelId.world_boss:
                mCheckMapPosition = true;
                MapScroll.content.sizeDelta = mContentSizeDelta;
                MapScroll.movementType = ScrollRect.MovementType.Elastic;
                MapScroll.inertia = true;
                MapScroll.enabled = true;
                break;
        }
    }

    private void OnUserUpdate(user.S_UPDATE msg)
    {
        Energy.text = string.Format("{0}/{1}", PlayerDataMgr.User.BaseAttr.Energy, PlayerDataMgr.User.BaseAttr.MaxEnergy);
        // A full bar gets 0, so no countdown runs; at 30/50 energy it counts down to
        // NextEnergyUtc.
        mEnergyCountdown.ExpiredUtc = (PlayerDataMgr.User.BaseAttr.Energy >= PlayerDataMgr.User.BaseAttr.MaxEnergy) ? 0 : PlayerDataMgr.User.BaseAttr.NextEnergyUtc;
        ArenaTicket.text = string.Format("{0}/{1}", PlayerDataMgr.User.BaseAttr.Ticket, PlayerDataMgr.User.BaseAttr.MaxTicket);
        mArenaTicketCountdown.ExpiredUtc = (PlayerDataMgr.User.BaseAttr.Ticket >= PlayerDataMgr.User.BaseAttr.MaxTicket) ? 0 : PlayerDataMgr.User.BaseAttr.NextTicketUtc;
    }

    /// <summary>
    /// Lists each activity's subactivity whose type exists in the GameActivityType table, sorts
    /// them by type, and then reconciles the slot widgets with that list.
    /// </summary>
    private void OnActivityUpdate(activity.S_GAME_ACTIVITY_UPDATE msg)
    {
        List<GameActivityInfo.SubactivityInfo> opendSubActivityList = new List<GameActivityInfo.SubactivityInfo>();
        foreach (KeyValuePair<int, GameActivityInfo> kvp in PlayerDataMgr.User.GameActivityId2Info)
        {
            GameActivityInfo.SubactivityInfo subactivityInfo = kvp.Value.Subactivity;
            if (null != subactivityInfo)
            {
                GameActivityType type = DbcManager.GetGameActivityType(subactivityInfo.Type);
                if (null != type)
                {
                    opendSubActivityList.Add(subactivityInfo);
                }
            }
        }
        if (opendSubActivityList.Count > 1)
        {
            opendSubActivityList.Sort(new SubactivityCompare());
        }
        int widgetCount = mActivitySlotList.Count;
        // Enough slots: the first N are refreshed and the rest destroyed; with 3 slots and 1
        // subactivity, slot 0 is refreshed and slots 1 and 2 are removed.
        if (opendSubActivityList.Count <= widgetCount)
        {
            for (int i = 0; i < mActivitySlotList.Count; i++)
            {
                if (i < opendSubActivityList.Count)
                {
                    mActivitySlotList[i].Refresh(opendSubActivityList[i]);
                }
                else
                {
                    Destroy(mActivitySlotList[i].gameObject);
                    mActivitySlotList.RemoveAt(i);
                    // Stepping back after RemoveAt keeps the next slot, now shifted to index i,
                    // from being skipped.
                    i--;
                }
            }
        }
        else
        {
            // The prefab is loaded only when more slots are needed than exist.
            UnityEngine.Object slotPrefab = ResourceManager.Load("Prefab/City/Map", "OpeningActivitySlot");
            Vector3 uiScale = Vector3.one;
            for (int i = 0; i < opendSubActivityList.Count; i++)
            {
                if (i < widgetCount)
                {
                    mActivitySlotList[i].Refresh(opendSubActivityList[i]);
                }
                else
                {
                    GameObject slotObj = Instantiate(slotPrefab) as GameObject;
                    slotObj.transform.SetParent(ActivitySlotParent);
                    // SetParent keeps world position by default and can change local scale, so
                    // scale is reset to one afterwards.
                    slotObj.transform.localScale = uiScale;
                    OpeningActivitySlot slot = slotObj.GetComponent<OpeningActivitySlot>();
                    slot.Refresh(opendSubActivityList[i]);
                    mActivitySlotList.Add(slot);
                }
            }
        }
    }

    /// <summary>
    /// Checks chapters first and then arena, dungeon, tower and world boss, returning the first
    /// area that is unlocked but not yet entered; guild battle is never returned, and null comes
    /// with a zero anchor.
    /// </summary>
    private UICheck GetNewAreaCheck(out Vector3 anchoredPoint)
    {
        anchoredPoint = Vector3.zero;
        foreach (KeyValuePair<int, ChapterProgress> kvp in PlayerDataMgr.User.ChapterId2Progress)
        {
            // A chapter with progress that is missing from OpenedChapterIdList has been unlocked
            // but not yet entered.
            if (!PlayerDataMgr.User.FunctionOpenInfo.OpenedChapterIdList.Contains(kvp.Key))
            {
                for (int i = 0; i < ChapterChecks.Length; i++)
                {
                    ChapterCheck chapterCheck = ChapterChecks[i];
                    if (chapterCheck.ChapterId == kvp.Key)
                    {
                        anchoredPoint = ChapterAnchoredPoint.position;
                        return chapterCheck;
                    }
                }
                // Only the first unentered chapter is considered; if it has no button, the chapter
                // search stops and the function areas are checked.
                break;
            }
        }
        if (!PlayerDataMgr.User.FunctionOpenInfo.IsArenaOpened && Logic.IsFunctionOpened(FunctionType.arena))
        {
            anchoredPoint = ArenaAnchoredPoint.position;
            return ArenaCheck;
        }
        if (!PlayerDataMgr.User.FunctionOpenInfo.IsDungeonOpened && Logic.IsFunctionOpened(FunctionType.dungeon))
        {
            anchoredPoint = DungeonAnchoredPoint.position;
            return DungeonCheck;
        }
        if (!PlayerDataMgr.User.FunctionOpenInfo.IsTowerOpened && Logic.IsFunctionOpened(FunctionType.tower))
        {
            anchoredPoint = TowerAnchoredPoint.position;
            return TowerCheck;
        }
        if (!PlayerDataMgr.User.FunctionOpenInfo.IsWorldBossOpened && Logic.IsFunctionOpened(FunctionType.world_boss))
        {
            anchoredPoint = ChapterAnchoredPoint.position;
            return WorldBossCheck;
        }
        return null;
    }

    //       ______      _|__  
    //      /     /|  --|    | --contentSize.x
    // _____|_____|__----------- viewportRect
    //      |     |
    //      |     |
    //      |_____|
    //         |__------------ lastAreaAnchoredPoint
    //           |------------ moveDist
    private float GetContentExpandSize(RectTransform viewportRect, float moveDist)
    {
        // Converts the rightmost area and LastAreaAnchoredPoint into viewport-local space through
        // the UI camera and returns area.x + moveDist - anchor.x; with 900, -500 and 200, that is
        // 200 units of extra width.
        Vector2 screenPoint = RectTransformUtility.WorldToScreenPoint(GameUI.Camera, mLastAreaRect.position);
        Vector2 worldLocalPosition;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(viewportRect, screenPoint, GameUI.Camera, out worldLocalPosition);
        Vector2 screenLastPoint = RectTransformUtility.WorldToScreenPoint(GameUI.Camera, LastAreaAnchoredPoint.position);
        Vector2 worldLastLocalPosition;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(viewportRect, screenLastPoint, GameUI.Camera, out worldLastLocalPosition);
        return worldLocalPosition.x + moveDist - worldLastLocalPosition.x;
    }

    /// <summary>
    /// Same conversion as GetContentExpandSize; the check is true when the shifted rightmost area
    /// would pass the last anchor, and truncating to int ignores sub-unit gaps (400.7 vs 400.2
    /// gives false).
    /// </summary>
    private bool ContentSizeNeedExpand(RectTransform viewportRect, float moveDist)
    {
        Vector2 screenPoint = RectTransformUtility.WorldToScreenPoint(GameUI.Camera, mLastAreaRect.position);
        Vector2 worldLocalPosition;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(viewportRect, screenPoint, GameUI.Camera, out worldLocalPosition);
        Vector2 screenLastPoint = RectTransformUtility.WorldToScreenPoint(GameUI.Camera, LastAreaAnchoredPoint.position);
        Vector2 worldLastLocalPosition;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(viewportRect, screenLastPoint, GameUI.Camera, out worldLastLocalPosition);
        return (int)(worldLocalPosition.x + moveDist) > (int)worldLastLocalPosition.x;
    }

    /// <summary>
    /// Chooses among arena, dungeon, tower and every chapter button, hidden ones included, by
    /// anchoredPosition.x; ties keep the earlier candidate, and guild battle and world boss are not
    /// compared.
    /// </summary>
    private RectTransform GetLastAreaRect()
    {
        RectTransform temp = null;
        RectTransform arenaRect = ArenaCheck.transform as RectTransform;
        RectTransform dungeonRect = DungeonCheck.transform as RectTransform;
        RectTransform towerRect = TowerCheck.transform as RectTransform;
        temp = arenaRect;
        if (temp.anchoredPosition.x < dungeonRect.anchoredPosition.x)
        {
            temp = dungeonRect;
        }
        if (temp.anchoredPosition.x < towerRect.anchoredPosition.x)
        {
            temp = towerRect;
        }
        for (int i = 0; i < ChapterChecks.Length; i++)
        {
            RectTransform chapterRect = ChapterChecks[i].transform as RectTransform;
            if (temp.anchoredPosition.x < chapterRect.anchoredPosition.x)
            {
                temp = chapterRect;
            }
        }
        return temp;
    }

    /// <summary>
    /// Returns the horizontal distance in viewport-local space from the area to its anchor; an area
    /// at 300 with an anchor at -200 gives -500, moving the content 500 units left.
    /// </summary>
    private float GetMapMoveDist(RectTransform viewportRect, Vector3 areaWorldPoint, Vector3 areaAnchoredWorldPoint)
    {
        Vector2 areaScreenPoint = RectTransformUtility.WorldToScreenPoint(GameUI.Camera, areaWorldPoint);
        Vector2 areaLocalPosition;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(viewportRect, areaScreenPoint, GameUI.Camera, out areaLocalPosition);
        Vector2 areaAnchoredScreenPoint = RectTransformUtility.WorldToScreenPoint(GameUI.Camera, areaAnchoredWorldPoint);
        Vector2 areaAnchoredLocalPosition;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(viewportRect, areaAnchoredScreenPoint, GameUI.Camera, out areaAnchoredLocalPosition);
        return areaAnchoredLocalPosition.x - areaLocalPosition.x;
    }

    /// <summary>
    /// Instant version of StartMoveMap, used when the panel opens.
    /// </summary>
    private void SetContentAnchoredPosition(Vector3 areaWorldPoint, Vector3 areaAnchoredWorldPoint)
    {
        float moveDist = GetMapMoveDist(MapScroll.viewport, areaWorldPoint, areaAnchoredWorldPoint);
        // Widening lets the ScrollRect keep the new position; otherwise the ScrollRect and
        // clamping are switched off so the elastic pull and LateUpdate cannot drag the content
        // back.
        if (ContentSizeNeedExpand(MapScroll.viewport, moveDist))
        {
            Vector2 size = mContentSizeDelta;
            size.x += mContentExpandSize;
            MapScroll.content.sizeDelta = size;
        }
        else
        {
            mCheckMapPosition = false;
            MapScroll.enabled = false;
        }
        // Shifts of 1 unit or less are skipped.
        if (Mathf.Abs(moveDist) > 1)
        {
            Vector2 toPosition = MapScroll.content.anchoredPosition;
            toPosition.x += moveDist;
            MapScroll.content.anchoredPosition = toPosition;
        }
    }

    /// <summary>
    /// Makes the same widen-or-disable choice as SetContentAnchoredPosition, but hands the target
    /// to mScrollMover, so the content slides over the following LateUpdate calls.
    /// </summary>
    private void StartMoveMap(Vector3 areaWorldPoint, Vector3 areaAnchoredWorldPoint)
    {
        float moveDist = GetMapMoveDist(MapScroll.viewport, areaWorldPoint, areaAnchoredWorldPoint);
        if (ContentSizeNeedExpand(MapScroll.viewport, moveDist))
        {
            Vector2 size = mContentSizeDelta;
            size.x += mContentExpandSize;
            MapScroll.content.sizeDelta = size;
        }
        else
        {
            mCheckMapPosition = false;
            MapScroll.enabled = false;
        }
        if (Mathf.Abs(moveDist) > 1)
        {
            Vector2 toPosition = MapScroll.content.anchoredPosition;
            toPosition.x += moveDist;
            mScrollMover.Start(toPosition);
        }
    }

    /// <summary>
    /// Clicking the bare map deselects the arena, dungeon, tower and chapter toggles.
    /// </summary>
    private void OnMapClick()
    {
        ArenaCheck.isOn = false;
        DungeonCheck.isOn = false;
        TowerCheck.isOn = false;
        for (int i = 0; i < ChapterChecks.Length; i++)
        {
            ChapterChecks[i].isOn = false;
        }
    }

    private void OnEnergyCountdownClick()
    {
        // Each text is flipped on its own; both start active in OnStart, so they stay in step.
        EnergyCountdownText.gameObject.SetActive(!EnergyCountdownText.gameObject.activeSelf);
        ArenaTicketCountdownText.gameObject.SetActive(!ArenaTicketCountdownText.gameObject.activeSelf);
    }

    /// <summary>
    /// 判断点击擂台后的表现
    /// </summary>
    private void OnArenaClick(object data)
    {
        // A closed function shows its reason in an alert and stops here.
        string errorLog;
        if (!Logic.IsFunctionOpenedWithDesc(FunctionType.arena, out errorLog))
        {
            SeManager.Play(PlayerDataMgr.Config.SeUIButton04);
            GameUI.Open(PanelId.alert, errorLog);
            return;
        }
        // Marked as entered before the settlement check, so a click that only shows the countdown
        // still removes arena from GetNewAreaCheck's choices.
        PlayerDataMgr.User.FunctionOpenInfo.IsArenaOpened = true;
        if (PlayerDataMgr.User.ArenaInfo.WeeklySettleEndUtc > 0)//界面没关闭的情况下，下周就结算了
        {
            SeManager.Play(PlayerDataMgr.Config.SeUIButton04);
            GameUI.Open(PanelId.countdown, PlayerDataMgr.User.ArenaInfo.WeeklySettleEndUtc, DbcManager.GetUIText(UIText.popup_arena_weekly_settle));
            return;
        }
        SeManager.Play(PlayerDataMgr.Config.SeUIButton01);
        // Any open chapter panel is closed before another sub-panel opens over the map.
        GameUI.Close(PanelId.chapter);
        GameUI.Open(PanelId.arena);
        StartMoveMap(ArenaCheck.transform.position, ArenaAnchoredPoint.position);
    }

    /// <summary>
    /// 判断点击建筑后的表现
    /// </summary>
    private void OnDungeonClick(object data)
    {
        string errorLog;
        if (!Logic.IsFunctionOpenedWithDesc(FunctionType.dungeon, out errorLog))
        {
            SeManager.Play(PlayerDataMgr.Config.SeUIButton04);
            GameUI.Open(PanelId.alert, errorLog);
            return;
        }
        PlayerDataMgr.User.FunctionOpenInfo.IsDungeonOpened = true;
        SeManager.Play(PlayerDataMgr.Config.SeUIButton01);
        GameUI.Close(PanelId.chapter);
        GameUI.Open(PanelId.dungeon);
        StartMoveMap(DungeonCheck.transform.position, DungeonAnchoredPoint.position);
    }

    /// <summary>
    /// 判断点击爬塔后的表现
    /// </summary>
    private void OnTowerClick(object data)
    {
        string errorLog;
        if (!Logic.IsFunctionOpenedWithDesc(FunctionType.tower, out errorLog))
        {
            SeManager.Play(PlayerDataMgr.Config.SeUIButton04);
            GameUI.Open(PanelId.alert, errorLog);
            return;
        }
        PlayerDataMgr.User.FunctionOpenInfo.IsTowerOpened = true;
        SeManager.Play(PlayerDataMgr.Config.SeUIButton01);
        GameUI.Close(PanelId.chapter);
        GameUI.Open(PanelId.tower);
        StartMoveMap(TowerCheck.transform.position, TowerAnchoredPoint.position);
    }

    /// <summary>
    /// 判断点击岛屿后的表现
    /// </summary>
    private void OnGuildBattleClick(object data)
    {
        // A guild Id of 0 is treated as not being in a guild.
        if (PlayerDataMgr.User.GuildInfo.Id == 0)
        {
            SeManager.Play(PlayerDataMgr.Config.SeUIButton04);
            GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_not_in_guild));
            return;
        }
        if (PlayerDataMgr.GuildBattle.WeeklySettleEndUtc > 0)
        {
            SeManager.Play(PlayerDataMgr.Config.SeUIButton04);
            GameUI.Open(PanelId.countdown, PlayerDataMgr.GuildBattle.WeeklySettleEndUtc, DbcManager.GetUIText(UIText.popup_guild_battle_weekly_settle));
            return;
        }
        SeManager.Play(PlayerDataMgr.Config.SeUIButton01);
        GameUI.Close(PanelId.chapter);
        GameUI.Close(DbcPanel.id);//打开常驻界面时（若有）要关闭当前常驻界面，否则缓存的返回按钮会无效
        // The cache node records this panel with PanelId.guild_battle as its argument, so
        // returning reopens the map through OnOpen(PanelId) on the guild battle case.
        GameUI.Open(PanelId.guild_battle, new GameUICache.Node()
        {
            PanelId = mDbcPanel.id,
            ParamList = new object[] { PanelId.guild_battle }
        });
    }

    private void OnWorldBossClick(object data)
    {
        string errorLog;
        if (!Logic.IsFunctionOpenedWithDesc(FunctionType.world_boss, out errorLog))
        {
            SeManager.Play(PlayerDataMgr.Config.SeUIButton04);
            GameUI.Open(PanelId.alert, errorLog);
            return;
        }
        // Settling and preparing states each show a countdown to their own expiry time instead of
        // opening the panel.
        if (PlayerDataMgr.User.WorldBossInfo.State == WORLD_BOSS_STATE.WBS_SETTLE)
        {
            SeManager.Play(PlayerDataMgr.Config.SeUIButton04);
            GameUI.Open(PanelId.countdown, PlayerDataMgr.User.WorldBossInfo.SettleExpiredUtc, DbcManager.GetUIText(UIText.popup_world_boss_settle));
            return;
        }
        if (PlayerDataMgr.User.WorldBossInfo.State == WORLD_BOSS_STATE.WBS_PREPARE)
        {
            SeManager.Play(PlayerDataMgr.Config.SeUIButton04);
            GameUI.Open(PanelId.countdown, PlayerDataMgr.User.WorldBossInfo.PrepareExpiredUtc, DbcManager.GetUIText(UIText.popup_world_boss_not_appear_yet));
            return;
        }
        // Only a successful entry marks world boss as entered; the map scrolls it to the chapter
        // anchor.
        PlayerDataMgr.User.FunctionOpenInfo.IsWorldBossOpened = true;
        SeManager.Play(PlayerDataMgr.Config.SeUIButton01);
        GameUI.Close(PanelId.chapter);
        GameUI.Open(PanelId.world_boss);
        StartMoveMap(WorldBossCheck.transform.position, ChapterAnchoredPoint.position);
    }

    private void OnChapterClick(object data)
    {
        // data is the clicked ChapterCheck.
        ChapterCheck chapterCheck = data as ChapterCheck;
        if (!PlayerDataMgr.User.ChapterId2Progress.ContainsKey(chapterCheck.ChapterId))
        {
            SeManager.Play(PlayerDataMgr.Config.SeUIButton04);
            GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_please_clear_previous_chapter));
            return;
        }
        // Recording the chapter as entered removes it from GetNewAreaCheck's choices.
        if (!PlayerDataMgr.User.FunctionOpenInfo.OpenedChapterIdList.Contains(chapterCheck.ChapterId))
        {
            PlayerDataMgr.User.FunctionOpenInfo.OpenedChapterIdList.Add(chapterCheck.ChapterId);
        }
        PanelBase panel = GameUI.Get(PanelId.chapter);
        // With no chapter panel open, the chapter is opened; with a different chapter open, it is
        // replaced; clicking the chapter already shown does nothing, not even a sound.
        if (null == panel)
        {
            SeManager.Play(PlayerDataMgr.Config.SeUIButton01);
            GameUI.Open(PanelId.chapter, chapterCheck.ChapterId);
            // Clamped movement without inertia keeps the map still under the chapter panel;
            // OnPanelClose returns it to elastic movement.
            MapScroll.movementType = ScrollRect.MovementType.Clamped;
            MapScroll.inertia = false;
            StartMoveMap(chapterCheck.transform.position, ChapterAnchoredPoint.position);
        }
        else
        {
            PanelChapter panelChapter = panel as PanelChapter;
            if (panelChapter.ChapterId != chapterCheck.ChapterId)
            {
                SeManager.Play(PlayerDataMgr.Config.SeUIButton01);
                GameUI.Close(PanelId.chapter);
                GameUI.Open(PanelId.chapter, chapterCheck.ChapterId);
                MapScroll.movementType = ScrollRect.MovementType.Clamped;
                MapScroll.inertia = false;
                StartMoveMap(chapterCheck.transform.position, ChapterAnchoredPoint.position);
            }
        }
    }

    private void OnCloseClick()
    {
        // The chapter panel is closed before this panel, and the background music then switches
        // back to the main track.
        GameUI.Close(PanelId.chapter);
        GameUI.Close(DbcPanel.id);
        BgmManager.Switch(PlayerDataMgr.Config.BgmMain);
    }
}
