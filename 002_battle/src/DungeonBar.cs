/*
 * Renders one dungeon basement row in a scrolling list and reports fight clicks. Refresh takes the
 * card art, stars and level from the battle's first monster. It then compares the row index with
 * the player's progress to show the row as cleared, ready or locked. OnBattleClick sends the
 * battle id stored by the latest Refresh to ClickCallback.
 */
using garravex;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DungeonBar : ScrollCell
{
    public Image Background;

    public Image Avatar;

    public CardStar BasementStar;

    public Text BasementLevel;

    public Text BasementName;

    public Image ClearedMark;

    public Image ReadyMark;

    public Button BattleBtn;

    public Text BattleBtnName;

    public Button LockedBtn;

    private Callback<int> mClickCallback;

    /// <summary>
    /// Set by Refresh and passed to the click callback, so a reused cell always reports the battle
    /// it last showed.
    /// </summary>
    private int mBattleId;

    public Callback<int> ClickCallback
    {
        set
        {
            mClickCallback = value;
        }
    }

    private void Start()
    {
        BattleBtnName.text = DbcManager.GetUIText(UIText.btn_fight);

        BattleBtn.onClick.AddListener(OnBattleClick);

        LockedBtn.onClick.AddListener(OnLockedClick);
    }

    /// <summary>
    /// battleIndex is zero-based and progress counts the basements already cleared. For example,
    /// with progress 2, indexes 0 and 1 show the cleared mark, index 2 shows the ready mark, and
    /// index 3 or higher shows only the locked button.
    /// </summary>
    public void Refresh(int battleIndex, int battleId, int progress)
    {
        mBattleId = battleId;

        DungeonBattle dbcDungeonBattle = DbcManager.GetDungeonBattle(mBattleId);

        List<garravex.Monster> dbcMonsters = common.Logic.GetMonsterByPackId(dbcDungeonBattle.monster_pack_id);
        // Only the first monster of the pack sets the art, stars and level, so the pack must hold
        // at least one monster.
        garravex.Monster dbcMonster = dbcMonsters[0];

        garravex.Card dbcCard = DbcManager.GetCard(dbcMonster.template_id);

        Background.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", "dungeon_basement_bar_bg_" + (int)dbcCard.school);
        Avatar.sprite = common.Logic.LoadSprite("Prefab/Card", dbcCard.image);
        BasementStar.Refresh(dbcCard.born_star, false);
        BasementLevel.text = "Lv." + dbcMonster.level;
        // Adds one so the label counts from 1: index 0 reads as basement 1.
        BasementName.text = string.Format(DbcManager.GetUIText(UIText.text_dungeon_xxx_basement), battleIndex + 1);

        if (battleIndex < progress)
        {
            ClearedMark.gameObject.SetActive(true);
            ReadyMark.gameObject.SetActive(false);
            BattleBtn.gameObject.SetActive(true);
            LockedBtn.gameObject.SetActive(false);
        }
        else if (battleIndex == progress)
        {
            ClearedMark.gameObject.SetActive(false);
            ReadyMark.gameObject.SetActive(true);
            BattleBtn.gameObject.SetActive(true);
            LockedBtn.gameObject.SetActive(false);
        }
        else
        {
            ClearedMark.gameObject.SetActive(false);
            ReadyMark.gameObject.SetActive(false);
            BattleBtn.gameObject.SetActive(false);
            LockedBtn.gameObject.SetActive(true);
        }
    }

    private void OnBattleClick()
    {
        if (mClickCallback != null)
        {
            mClickCallback(mBattleId);
        }
    }

    private void OnLockedClick()
    {
        // A locked row only explains that earlier basements must be cleared first; it never starts
        // a battle.
        GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(UIText.alert_please_clear_previous_battle));
    }
}
