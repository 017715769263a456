/*
 * Main-menu button that opens the map panel through its animated button and identifies itself to
 * MainButton as the map entry. It also holds two player-data queries: IsNew checks for newly
 * reached chapters or functions, and BuildLootDiscovery packs a few of the player's runes into a
 * LootDiscovery.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleButton : MainButton
{
    public UIAnimationButton AnimBtn;

    public GameObject NewMark;

    private void Update()
    {
    }

    protected override void OnStart()
    {
        AnimBtn.onClick.AddListener(OnButtonClick);
    }

    protected override garravex.MainButtonId GetButtonId()
    {
        return garravex.MainButtonId.map;
    }

    /// <summary>
    /// Returns true as soon as a chapter with progress is missing from the opened-chapter list, or
    /// as soon as common.Logic reports arena, dungeon, tower or world boss open while that
    /// function's opened flag is still false. Returns false otherwise, including when the player
    /// has no chapter progress and none of those functions is newly open.
    /// </summary>
    private bool IsNew()
    {
        foreach (KeyValuePair<int, ChapterProgress> item in Data.PlayerDataMgr.User.ChapterId2Progress)
        {
            if (!Data.PlayerDataMgr.User.FunctionOpenInfo.OpenedChapterIdList.Contains(item.Key))
            {
                return true;
            }
        }
        if (!Data.PlayerDataMgr.User.FunctionOpenInfo.IsArenaOpened && common.Logic.IsFunctionOpened(garravex.FunctionType.arena))
        {
            return true;
        }
        if (!Data.PlayerDataMgr.User.FunctionOpenInfo.IsDungeonOpened && common.Logic.IsFunctionOpened(garravex.FunctionType.dungeon))
        {
            return true;
        }
        if (!Data.PlayerDataMgr.User.FunctionOpenInfo.IsTowerOpened && common.Logic.IsFunctionOpened(garravex.FunctionType.tower))
        {
            return true;
        }
        if (!Data.PlayerDataMgr.User.FunctionOpenInfo.IsWorldBossOpened && common.Logic.IsFunctionOpened(garravex.FunctionType.world_boss))
        {
            return true;
        }
        return false;
    }

    private void OnButtonClick()
    {
        GameUI.Open(garravex.PanelId.map);
    }

    private LootDiscovery BuildLootDiscovery()
    {
        List<LootRune> list = new List<LootRune>();
        int runeCount = 0;
        foreach (KeyValuePair<commdef.RUNE_TYPE, Dictionary<int, RuneInfo>> item in Data.PlayerDataMgr.User.RuneType2RuneInfoList)
        {
            foreach (KeyValuePair<int, RuneInfo> item2 in item.Value)
            {
                // Caps the total at five runes across all rune types: once five have been added,
                // each inner loop breaks before adding anything, so later rune types add nothing
                // more.
                if (runeCount >= 5)
                {
                    break;
                }
                list.Add(new LootRune
                {
                    FromDiscovery = true,
                    RuneInfo = item2.Value
                });
                runeCount++;
            }
        }
        return new LootDiscovery
        {
            IndexSelected = 1,
            LootRunes = list
        };
    }
}
