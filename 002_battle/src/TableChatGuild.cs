/*
 * Runs the guild chat tab: it shows the server-maintenance and guild notices above the chat, keeps
 * a fixed-size pool of message cells and sends guild chat. OnStart registers the maintenance,
 * guild-info and guild-chat events, picks touch-keyboard or click input, fills the guild notice
 * and creates the empty pool. OnTableShow resizes the chat area and redraws the stored guild
 * messages. Each message shown takes the least recently used cell through GetChatCell, which moves
 * it to the bottom. There is no channel selection and no GM command handling here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TableChatGuild : PanelTable {
    public VerticalLayoutGroup ContentLayout;
    public Text ServerNotice;
    public Text GuildNotice;
    public ScrollRect ChatScroll;                                       //可滚动聊天显示界面

    [Space]
    public GameObject ChatClickInputContainer;                          // 编辑输入框和发送按钮控制，总开关容器
    public InputField ChatClickInputField;                              // 右侧：玩家按键发送聊天内容
    public Button ClickSendBtn;                                         // 右侧：玩家按键发送聊天内容按钮

    [Space]
    public Button ChatTouchInputBtn;                                    // 左侧：玩家点击按钮，弹出虚拟键盘输入发送聊天内容
    public Text ChatTouchInputBtnName;

    private int mChatMinIntervalms;                                     // 聊天间隔时间，读取DBC避免频繁使用GC   
    private int mLastSendTick;                                          // 上次发聊天信息系统Tick  


    /// <summary>
    /// Holds exactly chat_history_max_count slots, each null until first used. Index 0 holds the
    /// most recently used cell and the last index the least recently used.
    /// </summary>
    private List<GuildChatCell> mChatCellList = new List<GuildChatCell>();

    protected override void OnStart() {                                 //初始化聊天界面
        RegisterProtocolEvent<pb.user.S_SERVER_MAINTAIN_NOTIFY>(pb.OPCODE.USER_S_SERVER_MAINTAIN_NOTIFY, OnServerMaintainNotify);//处理服务器维护通知
        RegisterProtocolEvent<pb.guild.S_INFO_UPDATE>(pb.OPCODE.GUILD_S_INFO_UPDATE, OnGuildInfoUpdate);//处理公会信息更新
        RegisterGlobalEvent<ChatMessage>(GameEvent.GuildChatMsg, OnRecvChatMessage);//接收公会聊天消息

        Data.PlayerDataMgr.Chat.CurrentChannel = ChatChannelType.guild;//当前频道设为公会频道
        garravex.Config dbcConfig = DbcManager.GetConfig();//读取聊天配置
        mChatMinIntervalms = dbcConfig.chat_interval_min_ms;
        if (TouchScreenKeyboard.isSupported) {//设备支持虚拟键盘时隐藏点击输入框
            ChatClickInputContainer.SetActive(false);
            ChatTouchInputBtn.gameObject.SetActive(true);//显示触摸框及其文字
            ChatTouchInputBtnName.text = DbcManager.GetUIText(garravex.UIText.text_chat_input_placeholder);


            UITouchInput chatTouchInput = ChatTouchInputBtn.gameObject.AddComponent<UITouchInput>();//触摸输入框
            chatTouchInput.characterLimit = dbcConfig.chat_content_max_length;
            chatTouchInput.textPlaceholder = DbcManager.GetUIText(garravex.UIText.text_chat_input_placeholder);
            chatTouchInput.onSubmit.AddListener(OnChatSubmit);//处理输出聊天内容
        } else {
            ChatClickInputContainer.SetActive(true);
            ChatTouchInputBtn.gameObject.SetActive(false);

            ChatClickInputField.characterLimit = dbcConfig.chat_content_max_length;//聊天点击输入框
            ClickSendBtn.onClick.AddListener(OnSendClick);//处理发送消息
        }

        // Null is passed because the handler reads the notice from the player's guild data, not
        // from the message.
        OnGuildInfoUpdate(null);//初始化公会公告
        BuildChatCellCache();
    }

    protected override void OnTableShow() {
        OnServerMaintainNotify(null);//刷新服务器维护公告
        ShowAllChat();
    }

    private void OnServerMaintainNotify(pb.user.S_SERVER_MAINTAIN_NOTIFY msg) {
        RectTransform csTrans = ContentLayout.transform as RectTransform;       //内容布局区域
        LayoutElement csLayout = ChatScroll.GetComponent<LayoutElement>();      //聊天滚动区域的布局元素
        if (Data.PlayerDataMgr.User.ServerMaintainInfo == null) {               //无维护信息时隐藏公告
            ServerNotice.gameObject.SetActive(false);
            csLayout.preferredHeight = csTrans.rect.size.y;                     //聊天区域占满整个内容区域
        } else {
            ServerNotice.gameObject.SetActive(true);//有维护信息时显示公告

            // Minutes come from integer division, so 90 seconds before the start shows 1. A start
            // time that has already passed gives a negative value and takes the short branch.
            long remainSecond = Data.PlayerDataMgr.User.ServerMaintainInfo.StartUtc - Data.PlayerDataMgr.GetUtcNow();//距离维护开始的剩余秒数
            if (remainSecond < 60) {                                            //不足60秒时只显示维护时长，否则同时显示剩余分钟数
                ServerNotice.text = string.Format("[{0}] {1}", DbcManager.GetUIText(garravex.UIText.text_notice), string.Format(DbcManager.GetUIText(garravex.UIText.text_server_maintain_notice_2), Data.PlayerDataMgr.User.ServerMaintainInfo.DurationSecond / 60));
            } else {
                ServerNotice.text = string.Format("[{0}] {1}", DbcManager.GetUIText(garravex.UIText.text_notice), string.Format(DbcManager.GetUIText(garravex.UIText.text_server_maintain_notice_1), remainSecond / 60, Data.PlayerDataMgr.User.ServerMaintainInfo.DurationSecond / 60));
            }

           
            // The chat area gets the content height minus the maintenance notice height and one
            // spacing, e.g. 600 - 40 - 10 = 550.
            csLayout.preferredHeight = csTrans.rect.size.y - ServerNotice.GetComponent<LayoutElement>().preferredHeight - ContentLayout.spacing;
        }
    }

    private void OnGuildInfoUpdate(pb.guild.S_INFO_UPDATE msg) { //公会公告内容更新
        // A null or empty guild notice is replaced by the no-notice text, so something always
        // follows the notice prefix.
        GuildNotice.text = string.Format("[{0}] {1}", DbcManager.GetUIText(garravex.UIText.text_notice), string.IsNullOrEmpty(Data.PlayerDataMgr.User.GuildInfo.Notice) ? DbcManager.GetUIText(garravex.UIText.text_no_guild_notice) : Data.PlayerDataMgr.User.GuildInfo.Notice);
    }

    private void OnRecvChatMessage(ChatMessage chatMsg) {
        GuildChatCell csCell = GetChatCell();
        csCell.Refresh(chatMsg);//刷新公会消息
    }

    private void BuildChatCellCache() { //建立聊天单元缓存
        garravex.Config dbcConfig = DbcManager.GetConfig();
        for (int i = 0; i < dbcConfig.chat_history_max_count; ++i ) {
            mChatCellList.Add(null);//聊天单元格为空
        }
    }

    private void ShowAllChat() {
        List<ChatMessage> chatList = Data.PlayerDataMgr.Chat.GuildMessageList;
        // Each GetChatCell call moves the cell it used to index 0, so after k messages the cells
        // from index k onward are the unused ones hidden here. At most as many messages as the
        // pool has slots are drawn.
        for (int i = 0; i < mChatCellList.Count; ++i) {
            if (i < chatList.Count) {
                GuildChatCell csCell = GetChatCell();//单元格接收聊天消息
                csCell.Refresh(chatList[i]);
            }
            else if (null != mChatCellList[i]) {
                mChatCellList[i].gameObject.SetActive(false);//隐藏多余的单元格
            }
        }
    }

    private GuildChatCell GetChatCell() {                                   //Gui创建单元格操作
        // Needs a non-empty pool, since it indexes Count - 1. For example, with slots [C, B, A]
        // the call takes A, shows it at the bottom and leaves [A, C, B].
        GuildChatCell csCell = mChatCellList[mChatCellList.Count - 1];      //取出最后一个单元格
        mChatCellList.RemoveAt(mChatCellList.Count - 1);                    //从列表中移除
        if (null == csCell) {
            UnityEngine.Object csCellPrefab = ResourceManager.Load("Prefab/Chat", "GuildChatCell");
            GameObject goNewCell = UnityEngine.Object.Instantiate(csCellPrefab) as GameObject;
            goNewCell.transform.SetParent(ChatScroll.content);//挂到滚动内容下
            // Scale is reset because SetParent keeps world scale by default and may change the
            // local scale.
            goNewCell.transform.localScale = Vector3.one;
            csCell = goNewCell.GetComponent<GuildChatCell>();
        } else {
            csCell.gameObject.SetActive(true);                              //显示单元格
            csCell.transform.SetAsLastSibling();                            //移到最下面
        }

        mChatCellList.Insert(0, csCell);
        return csCell;
    }

    private void OnChatSubmit(string text) {
        if (string.IsNullOrEmpty(text)) {                   //为空直接返回
            return;
        }

        // Membership is checked before the rate limit, so a refused attempt does not update
        // mLastSendTick.
        if (0 == Data.PlayerDataMgr.User.GuildInfo.Id || !Data.PlayerDataMgr.Chat.IsGuildChannelEntered) {  //未加入公会或未进入公会频道
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_not_in_guild));
            return;
        }

        if (!Utility.IsTimeUp(Environment.TickCount, mLastSendTick, mChatMinIntervalms)) {  //发送过于频繁
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_chat_too_often));
            return;
        }
        //否则发送新消息        
        mLastSendTick = Environment.TickCount;                                                       

        Session.SendMessage(pb.OPCODE.CHAT_C_GUILD_CHAT, new pb.chat.C_GUILD_CHAT() {
            content = text,
        });
    }

    private void OnSendClick() { //点击发送聊天
        string text = ChatClickInputField.text;
        // Clearing the field before OnChatSubmit discards the text even when it is refused for not
        // being in a guild or for sending too often.
        ChatClickInputField.text = string.Empty;
        OnChatSubmit(text);
    }

}
