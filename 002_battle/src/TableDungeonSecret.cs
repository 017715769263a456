/*
 * Tab that lists the normal-type secret battles open to the player, with a notice for having none
 * and a button that opens the secret ticket panel. On each tab show and each S_SECRET_UPDATE
 * message, SecretUpdate rebuilds mSecretList and resizes the ScrollOptimizer1. The optimizer,
 * pumped from Update, fills DungeonSecretBar rows through OnBuildCell and OnUpdateCell. Clicking a
 * row closes all panels and opens the secret formation panel for that card and basement.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class TableDungeonSecret : PanelTable
{
    public ScrollRect BasementScroll;
    public UIGridLayoutGroup GridLayoutGroup;
    public Text NoSecretText;
    public Button SecretTicketBtn;
    public Text SecretTicketBtnName;

    /// <summary>
    /// Pairs one secret the player holds with one battle definition; each pair becomes one row.
    /// </summary>
    private class SecretTemp
    {
        public SecretInfo SecretInfo;
        public garravex.SecretBattle DbcSecretBattle;
    }

    private UnityEngine.Object mCellPrefab;
    private ScrollOptimizer1 mScrollOptimizer;
    private List<SecretTemp> mSecretList = new List<SecretTemp>();

    void Update()
    {
        if (mScrollOptimizer != null)
        {
            mScrollOptimizer.Update();
        }
    }

    protected override void OnStart()
    {
        this.RegisterProtocolEvent<pb.user.S_SECRET_UPDATE>(pb.OPCODE.USER_S_SECRET_UPDATE, OnSecretUpdate);

        NoSecretText.text = DbcManager.GetUIText(garravex.UIText.text_no_secret_opened);
        SecretTicketBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_secret_ticket);
        // The notice starts hidden; BuildSecretInfoList decides later whether to show it.
        NoSecretText.gameObject.SetActive(false);

        SecretTicketBtn.onClick.AddListener(OnSecretTicketClick);

        mCellPrefab = ResourceManager.Load("Prefab/City/Dungeon", "DungeonSecretBar");
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
        mScrollOptimizer.start = true;
    }

    protected override void OnTableShow()
    {
        SecretUpdate();
    }

    private void OnSecretUpdate(pb.user.S_SECRET_UPDATE msg)
    {
        SecretUpdate();
    }

    private GameObject OnBuildCell(int index)
    {
        // Returns null past the end of the list, so no extra rows are built.
        return index < mSecretList.Count ? UnityEngine.Object.Instantiate(mCellPrefab) as GameObject : null;
    }

    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < mSecretList.Count)
        {
            var slot = cell as DungeonSecretBar;
            slot.Refresh(mSecretList[index].SecretInfo, mSecretList[index].DbcSecretBattle);
            slot.ClickCallback = OnBattleClick;
        }
    }

    private void SecretUpdate()
    {
        BuildSecretInfoList();

        // The cell count is set before UpdateCell, so the refill covers exactly the new list.
        this.mScrollOptimizer.SetMaxCell(mSecretList.Count);
        this.mScrollOptimizer.UpdateCell();
    }

    private void BuildSecretInfoList()
    {
        // Cleared first, so an empty secret list leaves zero rows.
        mSecretList.Clear();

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
                // Only normal battles belong here; TableDungeonHero lists the hero ones.
                if (secretBattles[j].type != commdef.SECRET_TYPE.ST_NORMAL)
                {
                    continue;
                }
                // One secret can add several rows, one for each normal battle at its card's star.
                mSecretList.Add(new SecretTemp
                {
                    SecretInfo = secretInfoList[i],
                    DbcSecretBattle = secretBattles[j],
                });
            }
        }

        // Runs only when the player holds at least one secret. It shows the notice when none of
        // those secrets has a normal battle.
        NoSecretText.gameObject.SetActive(0 == mSecretList.Count);
    }

    private void OnBattleClick(int cardTemplateId, int basement)
    {
        GameUI.CloseAll();
        // This tab's id is passed along with the card and basement chosen in the row.
        GameUI.Open(garravex.PanelId.secret_formation, cardTemplateId, basement, garravex.PanelTableId.dungeon_panel_table_secret);
    }

    private void OnSecretTicketClick()
    {
        // Opens the ticket panel without closing any panel first.
        GameUI.Open(garravex.PanelId.secret_ticket);
    }
}
