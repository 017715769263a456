/*
 * Runs the general chat tab. It keeps a fixed-size pool of message cells and shows the
 * server-maintenance notice above the chat. It also lets the player change channel, send messages
 * and run GM commands. OnStart registers the protocol and chat events, chooses touch-keyboard or
 * click input, and fills the pool with empty slots. OnTableShow sizes the chat area and redraws
 * the stored messages; both redraws and incoming messages get their cells from GetChatCell.
 * Submitted text passes a rate limit, then the GM check, and only then is sent as channel chat.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TableChatGeneral : PanelTable {//用户界面构成，添 添加Protobuf消息处理，需在OnStart内注册消息，也可以委托Protobuf消息处理给其他逻辑脚本来处理
    public VerticalLayoutGroup ContentLayout;
    public Text ServerNotice;
    public ScrollRect ChatScroll;                                           //可滚动聊天显示界面

    [Space]
    public GameObject ChannelClickInputContainer;                           // 频道编辑输入框和设置按钮，总开关容器
    public InputField ChannelClickInputField;                               // 右侧：玩家输入频道号
    public Button ChannelClickSetBtn;                                       // 右侧：玩家点击设置所在频道按钮
    public Text ChannelClickSetBtnName;                                     // 右侧：玩家点击设置所在频道按钮文字，自己所在频道号

    [Space]
    public Button ChannelTouchInputBtn;                                     // 左侧：虚拟键盘选择所在频道号
    public Text ChannelTouchInputBtnName;                                   // 左侧：虚拟键盘选择所在频道号，自己所在频道号

    [Space]
    public GameObject ChatClickInputContainer;                              // 编辑输入框和发送按钮控制，总开关容器
    public InputField ChatClickInputField;                                  // 右侧：玩家按键发送聊天内容
    public Button ClickSendBtn;                                             // 右侧：玩家按键发送聊天内容按钮

    [Space]
    public Button ChatTouchInputBtn;                                        // 左侧：玩家点击按钮，弹出虚拟键盘输入发送聊天内容
    public Text ChatTouchInputBtnName;  

    private int mChatMinIntervalms;                                         // 聊天间隔时间，读取DBC避免频繁使用GC 
    /// <summary>
    /// Environment.TickCount of the last accepted send, starting at 0. It is set before the GM
    /// check, so GM commands also count toward the send interval.
    /// </summary>
    private int mLastSendTick;                                              // 上次发聊天信息系统Tick

    /// <summary>
    /// Holds exactly chat_history_max_count slots, each null until a cell is first needed. Index 0
    /// is the most recently used cell and the last index the least recently used.
    /// </summary>
    private List<GeneralChatCell> mChatCellList = new List<GeneralChatCell>();// 聊天信息逻辑

    protected override void OnStart() {
        RegisterProtocolEvent<pb.user.S_SERVER_MAINTAIN_NOTIFY>(pb.OPCODE.USER_S_SERVER_MAINTAIN_NOTIFY, OnServerMaintainNotify);//处理服务器维护通知
        RegisterProtocolEvent<pb.chat.S_AUTH_SESSION>(pb.OPCODE.CHAT_S_AUTH_SESSION, OnChatAuthSession);//聊天授权响应
        RegisterProtocolEvent<pb.chat.S_JOIN_CHANNEL>(pb.OPCODE.CHAT_S_JOIN_CHANNEL, OnJoinChannel);//加入聊天频道响应
        RegisterGlobalEvent<ChatMessage>(GameEvent.GeneralChatMsg, OnRecvChatMessage);//处理聊天信息

        Data.PlayerDataMgr.Chat.CurrentChannel = ChatChannelType.general;//当前聊天频道设为综合频道
        garravex.Config dbcConfig = DbcManager.GetConfig();//读取聊天配置
        mChatMinIntervalms = dbcConfig.chat_interval_min_ms;//聊天最小间隔时间
        // Each branch shows one input style and hides the other, and only the controls that are
        // shown get listeners.
        if (TouchScreenKeyboard.isSupported) {//设备支持虚拟键盘时使用触摸输入
            ChannelClickInputContainer.SetActive(false);
            ChannelTouchInputBtn.gameObject.SetActive(true);
            ChatClickInputContainer.SetActive(false);
            ChatTouchInputBtn.gameObject.SetActive(true);
            ChannelTouchInputBtnName.text = string.Format(DbcManager.GetUIText(garravex.UIText.btn_chat_channel), Data.PlayerDataMgr.Chat.ChannelId); //Button提示文字改这里～^v^
            ChatTouchInputBtnName.text = DbcManager.GetUIText(garravex.UIText.text_chat_input_placeholder);
            
            //频道输入框
            UITouchInput channelTouchInput = ChannelTouchInputBtn.gameObject.AddComponent<UITouchInput>();//添加触摸输入
            channelTouchInput.keyboardType = TouchScreenKeyboardType.NumberPad;//并设置
            channelTouchInput.characterValidation = UITouchInput.CharacterValidation.Integer;
            channelTouchInput.contentType = UITouchInput.ContentType.IntegerNumber;
            // The channel keyboard reuses the click field's character limit, so both input styles
            // accept the same channel length.
            channelTouchInput.characterLimit = ChannelClickInputField.characterLimit;
            channelTouchInput.textPlaceholder = "1~999 Channel Select";
            // The touch inputs feed the same OnChannelSubmit and OnChatSubmit that the click
            // buttons reach through OnChannelSetClick and OnSendClick.
            channelTouchInput.onSubmit.AddListener(OnChannelSubmit);

            UITouchInput chatTouchInput = ChatTouchInputBtn.gameObject.AddComponent<UITouchInput>();
            chatTouchInput.characterLimit = dbcConfig.chat_content_max_length;
            chatTouchInput.textPlaceholder = DbcManager.GetUIText(garravex.UIText.text_chat_input_placeholder);
            chatTouchInput.onSubmit.AddListener(OnChatSubmit);

        } else {
            ChannelClickInputContainer.SetActive(true);
            ChannelTouchInputBtn.gameObject.SetActive(false);
            ChatClickInputContainer.SetActive(true);
            ChatTouchInputBtn.gameObject.SetActive(false);
            ChannelClickSetBtnName.text = string.Format(DbcManager.GetUIText(garravex.UIText.btn_chat_channel), Data.PlayerDataMgr.Chat.ChannelId);
            //Button提示文字改这里～^v^
            ChatClickInputField.characterLimit = dbcConfig.chat_content_max_length;
            ChannelClickSetBtn.onClick.AddListener(OnChannelSetClick);
            ClickSendBtn.onClick.AddListener(OnSendClick);
        }

        BuildChatCellCache();//建立聊天信息缓存
    }

    protected override void OnTableShow() {     //显示时调取服务器维护通知及显示所有的聊天
        // Null is passed because the handler reads the maintenance info from player data, not from
        // the message.
        OnServerMaintainNotify(null);
        ShowAllChat();
    }

    //根据服务器维护信息显示公告并调整聊天区域高度
    private void OnServerMaintainNotify(pb.user.S_SERVER_MAINTAIN_NOTIFY msg) {
        RectTransform csTrans = ContentLayout.transform as RectTransform;           //内容布局区域
        LayoutElement csLayout = ChatScroll.GetComponent<LayoutElement>();          //聊天滚动区域的布局元素

        if (Data.PlayerDataMgr.User.ServerMaintainInfo == null) {                   //无维护信息时隐藏公告
            ServerNotice.gameObject.SetActive(false);
            csLayout.preferredHeight = csTrans.rect.size.y;                         //聊天区域占满整个内容区域
        } else {
            ServerNotice.gameObject.SetActive(true);                                //有维护信息时显示公告

            // If the start time has already passed, the result is zero or negative and also takes
            // the short branch.
            long remainSecond = Data.PlayerDataMgr.User.ServerMaintainInfo.StartUtc - Data.PlayerDataMgr.GetUtcNow();//距离维护开始的剩余秒数
            if (remainSecond < 60) {                                                //不足60秒时只显示维护时长，否则同时显示剩余分钟数
                ServerNotice.text = string.Format("[{0}] {1}", DbcManager.GetUIText(garravex.UIText.text_notice), string.Format(DbcManager.GetUIText(garravex.UIText.text_server_maintain_notice_2), Data.PlayerDataMgr.User.ServerMaintainInfo.DurationSecond / 60));
            } else {
                // Minutes come from integer division: 150 seconds remaining and a 3600-second
                // duration are shown as 2 and 60.
                ServerNotice.text = string.Format("[{0}] {1}", DbcManager.GetUIText(garravex.UIText.text_notice), string.Format(DbcManager.GetUIText(garravex.UIText.text_server_maintain_notice_1), remainSecond / 60, Data.PlayerDataMgr.User.ServerMaintainInfo.DurationSecond / 60));
            }
            // The chat area gets the content height minus the notice height and one layout
            // spacing, e.g. 600 - 40 - 10 = 550.
            csLayout.preferredHeight = csTrans.rect.size.y - ServerNotice.GetComponent<LayoutElement>().preferredHeight - ContentLayout.spacing;
            //聊天区域高度扣除公告高度和间距
        }
    }

    //显示所在频道号
    private void OnChatAuthSession(pb.chat.S_AUTH_SESSION msg) {//处理聊天授权响应协议
        if (msg.result != pb.chat.S_AUTH_SESSION.RESULT.succeed) {//授权失败直接返回
            return;
        }
        Text csClickText = ChannelClickSetBtnName;
        //显示所在频道号
        string setText = string.Format(DbcManager.GetUIText(garravex.UIText.btn_chat_channel), Data.PlayerDataMgr.Chat.ChannelId);
        // Both the touch and click labels are set, whichever input style is active. The channel
        // comes from the id already stored in player data, not from a field of the message.
        ChannelTouchInputBtnName.text = setText;//设置频道按钮文字
        csClickText.text = setText;
    }

    private void OnJoinChannel(pb.chat.S_JOIN_CHANNEL msg) {
        switch (msg.error_code) {
            case pb.chat.S_JOIN_CHANNEL.ERROR_CODE.E_SUCCESS:
                Text csClickText = ChannelClickSetBtnName;
                string setText = string.Format(DbcManager.GetUIText(garravex.UIText.btn_chat_channel), Data.PlayerDataMgr.Chat.ChannelId);
                ChannelTouchInputBtnName.text = setText;
                csClickText.text = setText;
                break;
            default:
                // Any other error code opens a generic alert and logs the code, and the labels
                // keep showing the previous channel.
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_unknow_error));
                Debugger.LogError("加入频道失败，错误码：" + msg.error_code);
                break;
        }
    }//处理加入频道响应协议

    private void OnRecvChatMessage(ChatMessage chatMsg) {
        // Each incoming message takes the least recently used cell. Once the pool is full, the
        // oldest line shown is reused for the newest message at the bottom.
        GeneralChatCell csCell = GetChatCell();
        csCell.Refresh(chatMsg);
        // 接收服务器服务器将玩家发送的消息显示在聊天界面里，Refresh是客户端信息刷新方法
    }

    private void BuildChatCellCache() {     //建立聊天信息缓存
        garravex.Config dbcConfig = DbcManager.GetConfig();
        // The pool keeps this size from here on, since GetChatCell removes one slot and inserts
        // one back.
        for (int i = 0; i < dbcConfig.chat_history_max_count; ++i) {
            mChatCellList.Add(null);
        }
    }//根据数据库设置按照聊天缓存初始化聊天信息

    private void ShowAllChat() {     //展示明细聊天内容
        List<ChatMessage> chatList = Data.PlayerDataMgr.Chat.GeneralMessageList;//展开聊天信息
        // Each GetChatCell call moves the cell it used to index 0. After k messages, indices 0 to
        // k-1 hold the refreshed cells, so the cells from index k onward are exactly the unused
        // ones hidden here. If more messages are stored than there are slots, only as many as the
        // pool holds are drawn.
        for (int i = 0; i < mChatCellList.Count; ++i) {
            if (i < chatList.Count) {//有对应聊天信息时显示
                GeneralChatCell csCell = GetChatCell();
                csCell.Refresh(chatList[i]);
            } else if (null != mChatCellList[i]) {//否则直接隐藏聊天信息
                mChatCellList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Needs a non-empty pool, since it indexes Count - 1. With three slots, three calls create
    /// cells A, B and C, leaving [C, B, A]. A fourth call takes A, reactivates it, moves it to the
    /// bottom of the scroll content and leaves [A, C, B].
    /// </summary>
    private GeneralChatCell GetChatCell() {
        GeneralChatCell csCell = mChatCellList[mChatCellList.Count - 1];
        mChatCellList.RemoveAt(mChatCellList.Count - 1);
        if (null == csCell) {
            UnityEngine.Object csCellPrefab = ResourceManager.Load("Prefab/Chat", "GeneralChatCell");
            GameObject goNewCell = UnityEngine.Object.Instantiate(csCellPrefab) as GameObject;

            // A newly parented cell becomes the last child, so new and reused cells both land at
            // the bottom. Scale is reset because SetParent keeps world scale by default and may
            // change the local scale.
            goNewCell.transform.SetParent(ChatScroll.content);
            goNewCell.transform.localScale = Vector3.one;
            csCell = goNewCell.GetComponent<GeneralChatCell>();
        } else {
            csCell.gameObject.SetActive(true);
            csCell.transform.SetAsLastSibling();
        }

        mChatCellList.Insert(0, csCell);
        return csCell;
    }//取出最旧的聊天单元（没有则新建），显示在最下面


    /// <summary>
    /// Returns true when the text was handled as a GM command and must not be sent as chat. For a
    /// player who is not a GM it returns false for every text. Commands are matched exactly,
    /// including case and spaces.
    /// </summary>
    private bool CheckGMCommand(string text) {
        if (!Data.PlayerDataMgr.User.IsGM) {
            return false;
        }
        if (text.Equals(".reenter")) {           //返回标题场景
            SceneLoader.Load(SceneType.title, SceneType.nil);
            return true;
        }

        string result = null;
        if (text.Equals(".info")) {           //显示版本与服务器信息
            result = string.Format("Unity Version: [{0}]; App Version: [{1}]; Game Server: [{2}:{3}]; Chat Server: [{4}:{5}]; IsSubmitVersion: [{6}]; IsGM: [{7}]; Debugger: [{8}]", Application.unityVersion, Application.version, GameConfig.RemoteCfg.GameServerIpOrDns, GameConfig.RemoteCfg.GameServerPort, GameConfig.RemoteCfg.ChatServerIpOrDns, GameConfig.RemoteCfg.ChatServerPort, GameConfig.IsSubmitVersion(), Data.PlayerDataMgr.User.IsGM, Debugger.logEnabled);
        } else if (text.Equals(".clear game save")) {
            GamePrefs.ClearGameSave();
            result = "已清除游戏存储。";
        } else if (text.Equals(".clear user save")) {
            GamePrefs.ClearUserSave(Data.PlayerDataMgr.User.Id);
            result = "已清除玩家存储。";
        } else if (text.Equals(".debugger")) {
            Debugger.logEnabled = !Debugger.logEnabled;
            result = Debugger.logEnabled ? "Debugger已开启。" : "Debugger已关闭。";
        } else if (text.Equals(".fps")) {
            GameConfig.LocalCfg.ShowFps = !GameConfig.LocalCfg.ShowFps;
            result = GameConfig.LocalCfg.ShowFps ? "FPS已开启。" : "FPS已关闭。";
        } else if (text.StartsWith(".newbie ")) {
            if (NewbieGuideGm(text)) {
                result = string.Format("新手引导设置成功，组：{0}，步骤：{1}", Data.PlayerDataMgr.User.Newbie.NewbieGroupId, Data.PlayerDataMgr.User.Newbie.NewbieStepId);
            }
        }

        // Results of local commands are posted back into the general chat as gm-type messages and
        // are not sent to the server.
        if (!string.IsNullOrEmpty(result)) {//输出command结果
            ServerMessageHandler.AddGeneralChatMessage(new ChatMessage() {
                Type = ChatMessageType.gm,
                Text = result,
            });
            return true;
        }

        // Any other text that starts with a dot is sent to the server as a GM command request.
        // This includes a .newbie command that NewbieGuideGm rejected.
        if (text.Length > 0 && '.' == text[0]) {//网络指令发送
            Session.SendMessage(pb.OPCODE.GM_C_COMMAND_REQUEST, new pb.gm.C_COMMAND_REQUEST() {
                text = text,
            });
            return true;
        }

        return false;
    }

    // .newbie 1
    private bool NewbieGuideGm(string text) {
        // For ".newbie 3" the parameter is "3", so groupId becomes 3; the group must exist and
        // have at least two guide steps.
        string param = text.Substring(".newbie ".Length);
        int groupId;
        if (!int.TryParse(param, out groupId)) {
            return false;
        }
        if (groupId <= 0) {
            return false;
        }

        garravex.NewbieGuide[] steps = DbcManager.GetNewbieGuide(groupId);
        if (steps == null || steps.Length <= 1) {
            return false;
        }

        Data.PlayerDataMgr.User.Newbie.NewbieGroupId = groupId;
        Data.PlayerDataMgr.User.Newbie.NewbieStepId = 1;

        var dat = new pb.newbie.S_GROUP_TRIGGER() {
            group_id = groupId,
        };
        // The trigger message is built here and passed to ProtocolEvent.Dispatch under the newbie
        // trigger opcode; it is not sent through Session.
        ProtocolEvent.Dispatch(pb.OPCODE.NEWBIE_S_GROUP_TRIGGER, dat);
        return true;
    }

    private void OnChannelSubmit(string text) {
        if (string.IsNullOrEmpty(text)) {
            return;
        }//为空返回

        int iChannel;
        if (!int.TryParse(text, out iChannel)) {
            return;
        }
        // Only channels 1 to 999 are requested. Empty, non-numeric or out-of-range input such as
        // "0" or "1000" is dropped without feedback.
        if (0 >= iChannel || 999 < iChannel) {
            return;
        }

        Session.SendMessage(pb.OPCODE.CHAT_C_JOIN_CHANNEL, new pb.chat.C_JOIN_CHANNEL() {
            channel_number = iChannel,
        });
    }//处理频道号提交

    //判断玩家是否频繁发聊天消息
    private void OnChatSubmit(string text) {
        if (string.IsNullOrEmpty(text)) {
            return;
        }

        // The rate check runs before the GM check, and the tick is recorded even when the text
        // turns out to be a GM command.
        if (!Utility.IsTimeUp(Environment.TickCount, mLastSendTick, mChatMinIntervalms)) {//距上次发送未超过最小间隔时间，弹出对话框警告
            GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_chat_too_often));
            return;
        }
        mLastSendTick = Environment.TickCount;

        if (CheckGMCommand(text)) {
            return;
        }

        Session.SendMessage(pb.OPCODE.CHAT_C_CHANNEL_CHAT, new pb.chat.C_CHANNEL_CHAT() {
            content = text,
        });
    }

    private void OnChannelSetClick() {
        string text = ChannelClickInputField.text;
        // The field is cleared before validation, so rejected input is also discarded.
        ChannelClickInputField.text = string.Empty;
        OnChannelSubmit(text);
    }

    private void OnSendClick() {
        string text = ChatClickInputField.text;
        ChatClickInputField.text = string.Empty;
        OnChatSubmit(text);
    }

}
