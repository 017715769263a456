/*
 * Draws one building tile on the guild battle map from a GuildBattleBuildingInfo, and sends taps
 * to an alert, a confirm panel or the attack panel. Refresh caches the building's user id.
 * BuildUpdate and OnSlotClick use that id to fetch the latest info from ServerMessageHandler, so a
 * tap acts on current data rather than on what was last drawn. The building state picks the
 * visible hp bar and the background sprite of the inherited lock and check buttons. The inherited
 * isLocked flag is set from the building state and from whether the player already attacked it.
 */
using UnityEngine;
using UnityEngine.UI;

using static Data;
using pb;
using common;
using garravex;

public class GuildBattleBuildingSlot : UICheck
{
    public GameObject Container = null;
    public GameObject ArenaNo1LevelIcon = null;
    public ArenaStar ArenaStar = null;
    public Digital ExtraGuildPoint = null;
    public Digital Number = null;
    public Image GreenHpBar = null;
    public Image YellowHpBar = null;
    public Image RedHpBar = null;
    public Text UserLevel = null;
    public Text UserName = null;
    public GameObject AttackedMark = null;

    /// <summary>
    /// This id is the only key used to look the building up again. It stays at its default until
    /// the first Refresh.
    /// </summary>
    private long mUserId;

    public long UserId
    {
        get { return mUserId; }
    }

    void Start()
    {
        onClick.AddListener(OnSlotClick);
    }

    public void SetNumber(int number)
    {
        Number.Refresh("Prefab/Icon/Common", "count_digital", number);
    }

    public void Refresh(GuildBattleBuildingInfo buildingInfo)
    {
        mUserId = buildingInfo.UserId;
        // A building in the left state hides all its content and stays locked. Its state still
        // reaches HpBarUpdate at the end of Refresh.
        if (buildingInfo.State == GuildBattleBuildingState.left)
        {
            Container.SetActive(false);
            isLocked = true;
        }
        else
        {
            Container.SetActive(true);

            // With no arena level, both the legend icon and the star are hidden. The legend level
            // shows only the legend icon. Every other level is split into a level type and a rank
            // for the star widget.
            switch (buildingInfo.UserArenaLevel)
            {
                case commdef.ARENA_LEVEL.AL_NONE:
                    ArenaNo1LevelIcon.SetActive(false);
                    ArenaStar.gameObject.SetActive(false);
                    break;
                case commdef.ARENA_LEVEL.AL_LEGEND:
                    ArenaNo1LevelIcon.SetActive(true);
                    ArenaStar.gameObject.SetActive(false);
                    break;
                default:
                    ArenaNo1LevelIcon.SetActive(false);
                    ArenaStar.gameObject.SetActive(true);
                    int dbcArenaLevelRank;
                    ArenaLevelType dbcArenaLevelType = common.Logic.GetArenaLevelType(buildingInfo.UserArenaLevel, out dbcArenaLevelRank);
                    ArenaStar.Refresh(dbcArenaLevelType, dbcArenaLevelRank);
                    break;
            }
            // The extra guild point reward is shown only when it is above zero.
            if (buildingInfo.ExtraGuildPointReward > 0)
            {
                ExtraGuildPoint.gameObject.SetActive(true);
                ExtraGuildPoint.Refresh("Prefab/Icon/Common", "card_level_digital", buildingInfo.ExtraGuildPointReward);
            }
            else
            {
                ExtraGuildPoint.gameObject.SetActive(false);
            }

            // HpRate is in ten-thousandths, so 7500 becomes a fill of 0.75. All three bars get the
            // same fill, so whichever one HpBarUpdate shows is correct.
            float hpRate = (float)(buildingInfo.HpRate / 10000.0);
            RedHpBar.fillAmount = hpRate;
            YellowHpBar.fillAmount = hpRate;
            GreenHpBar.fillAmount = hpRate;

            UserLevel.text = "Lv." + buildingInfo.UserLevel;
            UserName.text = buildingInfo.UserName;

            // A building the player has already attacked shows the attacked mark and is locked.
            // Otherwise it is unlocked.
            if (buildingInfo.AttackedBySelf)
            {
                AttackedMark.SetActive(true);
                isLocked = true;
            }
            else
            {
                AttackedMark.SetActive(false);
                isLocked = false;
            }
        }
        HpBarUpdate(buildingInfo.State);
    }

    /// <summary>
    /// Redraws from the server-held info for the cached id. If no info is found, the tile keeps
    /// what it showed before.
    /// </summary>
    public void BuildUpdate()
    {
        GuildBattleBuildingInfo buildingInfo = ServerMessageHandler.GetGuildBattleBuildingInfo(mUserId);
        if (buildingInfo != null)
        {
            Refresh(buildingInfo);
        }
    }

    void HpBarUpdate(GuildBattleBuildingState state)
    {
        // Only green, yellow and red change which bar is active. Any other state, such as left or
        // ruin, leaves the bars as they were.
        switch (state)
        {
            case GuildBattleBuildingState.green:
                GreenHpBar.gameObject.SetActive(true);
                YellowHpBar.gameObject.SetActive(false);
                RedHpBar.gameObject.SetActive(false);
                break;
            case GuildBattleBuildingState.yellow:
                GreenHpBar.gameObject.SetActive(false);
                YellowHpBar.gameObject.SetActive(true);
                RedHpBar.gameObject.SetActive(false);
                break;
            case GuildBattleBuildingState.red:
                GreenHpBar.gameObject.SetActive(false);
                YellowHpBar.gameObject.SetActive(false);
                RedHpBar.gameObject.SetActive(true);
                break;
        }
        // The sprite name ends in the state's integer value, so each state needs its own icon
        // asset.
        Sprite infoBgSprite = common.Logic.LoadSprite("Prefab/Icon/Common", "icon_guild_battle_building_state_" + (int)state);
        lockedBtn.image.sprite = infoBgSprite;
        checkBtn.image.sprite = infoBgSprite;
    }

    void OnSlotClick(object data)
    {
        // Taps do anything only while the battle state is can_surrender or can_settle. Any other
        // state shows the battle-ended alert.
        if (PlayerDataMgr.GuildBattle.BattleInfo.State != GuildBattleState.can_surrender &&
                PlayerDataMgr.GuildBattle.BattleInfo.State != GuildBattleState.can_settle)
        {
            GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_guild_battle_ended));
            return;
        }

        GuildBattleBuildingInfo buildingInfo = ServerMessageHandler.GetGuildBattleBuildingInfo(mUserId);
        // A building with no server info, or one in the left state, shows the left alert instead
        // of any attack panel.
        if (buildingInfo == null || buildingInfo.State == GuildBattleBuildingState.left)
        {
            GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_guild_battle_building_left));
            return;
        }

        // A ruined building opens the confirm panel with true. A building under attack by someone
        // else opens it with false. Any other building goes straight to the attack panel.
        if (buildingInfo.State == GuildBattleBuildingState.ruin)
        {
            GameUI.Open(PanelId.guild_battle_attack_building_confirm, mUserId, true);
            return;
        }

        if (buildingInfo.BeingAttackedByOther)
        {
            GameUI.Open(PanelId.guild_battle_attack_building_confirm, mUserId, false);
        }
        else
        {
            GameUI.Open(PanelId.guild_battle_attack, mUserId);
        }
    }
}
