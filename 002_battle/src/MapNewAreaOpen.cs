/*
 * Gives the map's area icons their localized names and, on Refresh, scrolls the map so a chosen
 * icon moves toward a fixed reference point. The scroll is then clamped so the map edges stay
 * outside the view limits.
 */
using UnityEngine;

public class MapNewAreaOpen : MonoBehaviour
{
    public RectTransform AreaAnchoredPoint;
    public RectTransform ViewLeftTopLimit;
    public RectTransform ViewRightBottomLimit;
    public RectTransform MapLeftTopLimit;
    public RectTransform MapRightBottomLimit;
    public RectTransform ViewportRect;
    public RectTransform MapRect;
    public UISelect ArenaSelect;
    public UISelect DungeonSelect;
    public UISelect TowerSelect;
    public UISelect GuildBattleSelect;
    public UISelect WorldBossSelect;
    public UISelect WorldRiftSelect;
    public ChapterSelect[] ChapterSelects;

    private void Start()
    {
        ArenaSelect.SetName(DbcManager.GetUIText(garravex.UIText.text_arena));
        DungeonSelect.SetName(DbcManager.GetUIText(garravex.UIText.text_dungeon));
        TowerSelect.SetName(DbcManager.GetUIText(garravex.UIText.text_tower));
        GuildBattleSelect.SetName(DbcManager.GetUIText(garravex.UIText.text_guild_battle_island));
        WorldBossSelect.SetName(DbcManager.GetUIText(garravex.UIText.text_world_boss));
        WorldRiftSelect.SetName(DbcManager.GetUIText(garravex.UIText.text_world_rift));
        // A chapter entry keeps its name only if its id has a chapter record; otherwise it is
        // skipped.
        for (int i = 0; i < ChapterSelects.Length; i++)
        {
            garravex.Chapter chapter = DbcManager.GetChapter(ChapterSelects[i].ChapterId);
            if (chapter != null)
            {
                ChapterSelects[i].SetName(DbcManager.GetGlobalText(chapter.name_lang_id));
            }
        }
    }

    public void Refresh(UISelect select)
    {
        select.isOn = true;
        // 用固定坐标图标作为参考点
        Vector2 tagetPosition = AreaAnchoredPoint.localPosition;
        // 视口边缘最小值
        Vector2 viewLeftTop = ViewLeftTopLimit.localPosition;
        // 视口边缘最大值
        Vector2 viewRightBottom = ViewRightBottomLimit.localPosition;
        // 以区域图标为中心初始化偏移值
        RectTransform selectRt = select.transform as RectTransform;
        // The icon's world position goes to screen space and then into ViewportRect's local space.
        // The map corners below go the same way, so every point is measured in the same space.
        Vector2 eventPosition = RectTransformUtility.WorldToScreenPoint(GameUI.Camera, selectRt.position);
        // 算出该区域图标在指定图层的相对坐标
        Vector2 localPosition;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(ViewportRect, eventPosition, GameUI.Camera, out localPosition);
        // 尝试将指定图层区域图标移动到该图层参考点的偏移值
        Vector2 offset = tagetPosition - localPosition;

        // 地图边缘相对指定图层坐标
        Vector2 mapAreaLeftTop = RectTransformUtility.WorldToScreenPoint(GameUI.Camera, MapLeftTopLimit.position);
        Vector2 mapLtLocalPosition;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(ViewportRect, mapAreaLeftTop, GameUI.Camera, out mapLtLocalPosition);
         // 算出该区域图标移动后相对的地图边缘图标相对位置
        mapLtLocalPosition += offset;
        Vector2 mapAreaRightBottom = RectTransformUtility.WorldToScreenPoint(GameUI.Camera, MapRightBottomLimit.position);
        Vector2 mapRbLocalPosition;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(ViewportRect, mapAreaRightBottom, GameUI.Camera, out mapRbLocalPosition);
         // 算出该区域图标移动后相对的地图边缘图标相对位置
        mapRbLocalPosition += offset;
        // 如果拉伸后会超出地图边缘则进行边缘限制
        if (mapLtLocalPosition.x > viewLeftTop.x)
        {
            // The map's left edge would move inside the view, so the shift is reduced. For
            // example, with a view left limit of -400 and a shifted map left edge of -350,
            // offset.x drops by 50 and the edge lands at -400.
            offset.x -= (mapLtLocalPosition.x - viewLeftTop.x);
        }
        // Local y grows upward, so a map top below the view top is pushed back up by the gap.
        if (mapLtLocalPosition.y < viewLeftTop.y)
        {
            offset.y += viewLeftTop.y - mapLtLocalPosition.y;
        }
        // The same rule mirrored for the right edge: the shift grows until the map's right edge
        // reaches the view right limit.
        if (mapRbLocalPosition.x < viewRightBottom.x)
        {
            offset.x += (viewRightBottom.x - mapRbLocalPosition.x);
        }
        if (mapRbLocalPosition.y > viewRightBottom.y)
        {
            offset.y -= mapRbLocalPosition.y - viewRightBottom.y;
        }

        // The clamped offset is added to the map's current anchored position, so repeated calls
        // shift it from where it already is.
        Vector2 anchoredPosition = MapRect.anchoredPosition;
        anchoredPosition += offset;
        MapRect.anchoredPosition = anchoredPosition;
    }
}
