/*
 * Popup for a chat user that shows their main card, name with level and arena rank, and offers to
 * block them or view their details. The user id stored from the open argument is what both buttons
 * act on: block opens the confirm popup with it, and details sends a player detail query whose
 * reply opens the user detail panel or an error alert.
 */
using garravex;
using UnityEngine.UI;

public class PanelFilterSpeak : PanelPopupLarge
{
    #region Inspector属性
    public CardSlot MainCard;
    public Text PlayerName = null;
    public ArenaLevelSlot ArenaLevelSlot = null;
    public Text ArenaLevelName = null;
    public Button FilterSpeakBtn = null;
    public Text FilterSpeakBtnName = null;
    public Button PlayerDetailBtn = null;
    public Text PlayerDetailBtnName = null;
    public Button CloseBtn = null;
    #endregion

    #region 接口
    /// <summary>
    /// Stays 0 until OnOpen stores the id from the open argument.
    /// </summary>
    private long mUserId;

    protected override void OnPreStart()
    {
        FilterSpeakBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_block_chat);
        PlayerDetailBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_view_card);

        InvokeArgs<pb.user.ChatUserInfo>(OnOpen);
    }

    protected override void OnStart()
    {
        RegisterProtocolEvent<pb.user.S_QUERY_PLAYER_DETAIL>(pb.OPCODE.USER_S_QUERY_PLAYER_DETAIL, OnQueryPlayerDetail);

        FilterSpeakBtn.onClick.AddListener(OnFilterSpeakClick);
        PlayerDetailBtn.onClick.AddListener(OnPlayerDetailClick);
        CloseBtn.onClick.AddListener(OnCloseClick);
    }

    private void OnOpen(pb.user.ChatUserInfo pbChatPlayer)
    {
        mUserId = pbChatPlayer.id;
        // The main card is shown only when the message actually carries a card template id.
        if (pbChatPlayer.card_template_idSpecified)
        {
            MainCard.gameObject.SetActive(true);
            MainCard.Refresh(pbChatPlayer.card_template_id, pbChatPlayer.card_star, pbChatPlayer.card_awakened);
        }
        else
        {
            MainCard.gameObject.SetActive(false);
        }
        // For example, level 12 gives "Name Lv.12".
        PlayerName.text = pbChatPlayer.name + " Lv." + pbChatPlayer.level;
        garravex.ArenaLevel pbArenaLevel;
        garravex.ArenaLevelType arenaLevelType;
        // The enum's default value is treated as unranked: the iron entry is used, and the slot is
        // refreshed without a star count.
        if (pbChatPlayer.arena_level == default(commdef.ARENA_LEVEL))
        {
            pbArenaLevel = DbcManager.GetArenaLevel(commdef.ARENA_LEVEL.AL_IRON);
            arenaLevelType = garravex.ArenaLevelType.iron;
            ArenaLevelSlot.Refresh(arenaLevelType);
        }
        else
        {
            int starCount;
            // Other ranks are split into a type and a star count; the star count drives the slot.
            arenaLevelType = common.Logic.GetArenaLevelType(pbChatPlayer.arena_level, out starCount);
            ArenaLevelSlot.Refresh(arenaLevelType, starCount);
            pbArenaLevel = DbcManager.GetArenaLevel(pbChatPlayer.arena_level);
        }
        // In both branches, the name text and color come from the resolved entry and type.
        ArenaLevelName.text = DbcManager.GetGlobalText(pbArenaLevel.name_lang_id);
        ArenaLevelName.color = common.Logic.GetArenaLevelColor(arenaLevelType);
    }
    #endregion

    #region 网络
    private void OnQueryPlayerDetail(pb.user.S_QUERY_PLAYER_DETAIL msg)
    {
        switch (msg.error_code)
        {
            case pb.user.S_QUERY_PLAYER_DETAIL.ERROR_CODE.Ok:
                {
                    GameUI.Open(PanelId.user_detail, msg.card);
                }
                break;
            default:
                {
                    GameUI.Open(PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_unknow_error));
                    UnityEngine.Debugger.LogError("查询玩家详情失败，错误码：" + msg.error_code);
                }
                break;
        }
    }
    #endregion

    #region 事件
    private void OnFilterSpeakClick()
    {
        GameUI.Open(PanelId.chat_filter_speak_confirm, mUserId);
    }

    private void OnPlayerDetailClick()
    {
        // The reply is handled by OnQueryPlayerDetail.
        Session.SendMessage(pb.OPCODE.USER_C_QUERY_PLAYER_DETAIL, new pb.user.C_QUERY_PLAYER_DETAIL() { player_id = mUserId });
    }

    private void OnCloseClick()
    {
        GameUI.Close(DbcPanel.id);
    }
    #endregion
}
