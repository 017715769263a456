/*
 * Tab that lists the hero-type secret battles open to the player. On each tab show and each
 * S_SECRET_UPDATE message, HeroUpdate rebuilds mHeroList from the player's secret infos and
 * resizes the ScrollOptimizer1. The optimizer, pumped from Update, then calls OnBuildCell and
 * OnUpdateCell to create and fill DungeonSecretBar rows. Clicking a row closes all panels and
 * opens the secret formation panel for that card and basement.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class TableDungeonHero : PanelTable
{
    public ScrollRect BasementScroll;
    public UIGridLayoutGroup GridLayoutGroup;

    /// <summary>
    /// Pairs one secret the player holds with one battle definition; each pair becomes one row.
    /// </summary>
    private class HeroTemp
    {
        public SecretInfo SecretInfo;
        public garravex.SecretBattle DbcSecretBattle;
    }

    private UnityEngine.Object mCellPrefab;
    private ScrollOptimizer1 mScrollOptimizer;
    private List<HeroTemp> mHeroList = new List<HeroTemp>();

    void Update()
    {
        if (mScrollOptimizer != null)
        {
            mScrollOptimizer.Update();
        }
    }

    protected override void OnStart()
    {
        // Keeps the list current when the server pushes secret changes while this tab exists.
        this.RegisterProtocolEvent<pb.user.S_SECRET_UPDATE>(pb.OPCODE.USER_S_SECRET_UPDATE, OnSecretUpdate);

        mCellPrefab = ResourceManager.Load("Prefab/City/Dungeon", "DungeonSecretBar");
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
        mScrollOptimizer.start = true;
    }

    protected override void OnTableShow()
    {
        HeroUpdate();
    }

    private void OnSecretUpdate(pb.user.S_SECRET_UPDATE msg)
    {
        HeroUpdate();
    }

    private GameObject OnBuildCell(int index)
    {
        // Returns null past the end of the list, so no extra rows are built.
        return index < mHeroList.Count ? UnityEngine.Object.Instantiate(mCellPrefab) as GameObject : null;
    }

    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < mHeroList.Count)
        {
            var slot = cell as DungeonSecretBar;
            slot.Refresh(mHeroList[index].SecretInfo, mHeroList[index].DbcSecretBattle);
            slot.ClickCallback = OnBattleClick;
        }
    }

    private void HeroUpdate()
    {
        BuildHeroInfoList();

        // The cell count is set before UpdateCell, so the refill covers exactly the new list.
        this.mScrollOptimizer.SetMaxCell(mHeroList.Count);
        this.mScrollOptimizer.UpdateCell();
    }

    private void BuildHeroInfoList()
    {
        // Cleared first, so an empty secret list leaves zero rows.
        mHeroList.Clear();

        var secretInfoList = Data.PlayerDataMgr.User.SecretInfoList;
        if (secretInfoList.Count == 0)
        {
            return;
        }

        for (var i = 0; i < secretInfoList.Count; ++i)
        {
            var card = DbcManager.GetCard(secretInfoList[i].CardTemplateId);
            // Battles are looked up by the card's born star. The array may contain nulls, which
            // are skipped.
            var secretBattles = DbcManager.GetSecretBattle(card.born_star);
            for (var j = 0; j < secretBattles.Length; ++j)
            {
                if (secretBattles[j] == null)
                {
                    continue;
                }
                if (secretBattles[j].type != commdef.SECRET_TYPE.ST_HERO)
                {
                    continue;
                }
                // One secret can add several rows, one for each hero battle at its card's star.
                mHeroList.Add(new HeroTemp
                {
                    SecretInfo = secretInfoList[i],
                    DbcSecretBattle = secretBattles[j],
                });
            }
        }
    }

    private void OnBattleClick(int cardTemplateId, int basement)
    {
        GameUI.CloseAll();
        // This tab's id is passed along with the card and basement chosen in the row.
        GameUI.Open(garravex.PanelId.secret_formation, cardTemplateId, basement, garravex.PanelTableId.activity_panel_table_dungeon_hero);
    }
}
