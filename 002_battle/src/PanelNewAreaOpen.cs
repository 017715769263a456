/*
 * Popup announcing that a new area has opened. It plays a UI sound on start and reads the area
 * type passed through InvokeArgs. OnOpen fills the "opened" caption with the area's name: a
 * chapter's name comes from the chapter record, and other areas use fixed UI text. It then tells
 * the embedded map to highlight the matching selector. OK closes the panel.
 */
using UnityEngine.Events;
using UnityEngine.UI;

public class PanelNewAreaOpen : PanelPopupLarge
{
    public Text PanelName;

    public MapNewAreaOpen MapAreaOpen;
    public Text OpenAreaName;

    public Button OkBtn;
    public Text OkBtnName;

    #region implements
    /// <summary>
    /// Fills the title and the OK label before the panel starts.
    /// </summary>
    protected override void OnPreStart()
    {
        PanelName.text = DbcManager.GetGlobalText(mDbcPanel.name_lang_id);

        OkBtnName.text = DbcManager.GetUIText(garravex.UITextTitle.btn_ok);
    }

    protected override void OnStart()
    {
        OkBtn.onClick.AddListener(OnOkClick);

        // The sound is played as soon as the panel starts, before the area is filled in.
        SeManager.Play(Data.PlayerDataMgr.Config.SeUIEventCreate);

        // OnOpen receives the NewAreaType passed through InvokeArgs.
        InvokeArgs<NewAreaType>(OnOpen);
    }

    #endregion implements

    #region function method

    /// <summary>
    /// Area types without a case leave the caption and map unchanged.
    /// </summary>
    private void OnOpen(NewAreaType areaType)
    {
        switch (areaType)
        {
            // All ten chapter values share one block. It relies on each enum value's integer being
            // the chapter id.
            case NewAreaType.chapter_1:
            case NewAreaType.chapter_2:
            case NewAreaType.chapter_3:
            case NewAreaType.chapter_4:
            case NewAreaType.chapter_5:
            case NewAreaType.chapter_6:
            case NewAreaType.chapter_7:
            case NewAreaType.chapter_8:
            case NewAreaType.chapter_9:
            case NewAreaType.chapter_10:
                {
                    // The cast turns the enum into the id used both for the chapter lookup and for
                    // matching a map selector, so chapter_3 maps to chapter 3 only if its
                    // underlying value is 3.
                    int chapterId = (int)areaType;
                    garravex.Chapter dbcChapter = DbcManager.GetChapter(chapterId);

                    // The same caption format is used for every case, with {0} filled by the
                    // area's display name.
                    OpenAreaName.text = string.Format(
                        DbcManager.GetUIText(garravex.UIText.text_open_xxx_arena),
                        DbcManager.GetGlobalText(dbcChapter.name_lang_id));

                    // Linear search for the selector with this chapter id. If none matches, the
                    // map is not refreshed.
                    for (int i = 0; i < MapAreaOpen.ChapterSelects.Length; ++i)
                    {
                        if (chapterId == MapAreaOpen.ChapterSelects[i].ChapterId)
                        {
                            MapAreaOpen.Refresh(MapAreaOpen.ChapterSelects[i]);
                            break;
                        }
                    }

                    break;
                }
            // The remaining cases each have a single dedicated selector on the map and take their
            // names from the UI text table.
            case NewAreaType.arena:
                {
                    OpenAreaName.text = string.Format(
                        DbcManager.GetUIText(garravex.UIText.text_open_xxx_arena),
                        DbcManager.GetUIText(garravex.UIText.text_arena));

                    MapAreaOpen.Refresh(MapAreaOpen.ArenaSelect);
                }
                break;
            case NewAreaType.dungeon:
                {
                    OpenAreaName.text = string.Format(
                        DbcManager.GetUIText(garravex.UIText.text_open_xxx_arena),
                        DbcManager.GetUIText(garravex.UIText.text_dungeon));

                    MapAreaOpen.Refresh(MapAreaOpen.DungeonSelect);
                }
                break;
            case NewAreaType.tower:
                {
                    OpenAreaName.text = string.Format(
                        DbcManager.GetUIText(garravex.UIText.text_open_xxx_arena),
                        DbcManager.GetUIText(garravex.UIText.text_tower));

                    MapAreaOpen.Refresh(MapAreaOpen.TowerSelect);
                }
                break;
            case NewAreaType.world_boss:
                {
                    OpenAreaName.text = string.Format(
                        DbcManager.GetUIText(garravex.UIText.text_open_xxx_arena),
                        DbcManager.GetUIText(garravex.UIText.text_world_boss));

                    MapAreaOpen.Refresh(MapAreaOpen.WorldBossSelect);
                }
                break;
            case NewAreaType.world_rift:
                {
                    OpenAreaName.text = string.Format(
                        DbcManager.GetUIText(garravex.UIText.text_open_xxx_arena),
                        DbcManager.GetUIText(garravex.UIText.text_world_rift));

                    MapAreaOpen.Refresh(MapAreaOpen.WorldRiftSelect);
                }
                break;
        }
    }

    private void OnOkClick()
    {
        GameUI.Close(DbcPanel.id);
    }

    #endregion function method
}
