/*
 * Base for the small chat preview widget. Start builds three state objects (show, hide, idle) and
 * makes idle current; Update then runs whichever state is current each frame. States switch among
 * themselves through SwitchProcedure, which ends the old state before starting the new one. Idle
 * and hide move to show once the shared mini message list has entries and the full chat panel is
 * closed. Clicking the widget opens the chat panel, or an alert when the chat server is
 * disconnected or the chat function is locked.
 */
using common;
using garravex;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public abstract class MiniChat : MonoBehaviourEx
{
    public Animator Animator;
    public Text Title;
    public Text Content1;
    public Text Content2;
    public LayoutElement TipLayoutElement;
    public Image CardSchoolIcon;
    public Image RuneIcon;
    public Text TipName;
    public Button ChatBtn;

    private MiniChatProcedureShow mShowProcedure;
    private MiniChatProcedureHide mHideProcedure;
    private MiniChatProcedureIdle mIdleProcedure;

    private MiniChatProcedure mCurrentProcedure;

    /// <summary>
    /// Holds a reference to the player chat data's list, so entries added there are seen by the
    /// states directly.
    /// </summary>
    private List<ChatMessage> mMiniMessageList;
    /// <summary>
    /// Set in Start; it keeps OnEnabled from switching before the state objects exist.
    /// </summary>
    private bool mIsStartup;
    protected abstract void OnStart();

    public MiniChatProcedure ShowProcedure { get { return mShowProcedure; } }
    public MiniChatProcedure HideProcedure { get { return mHideProcedure; } }
    public MiniChatProcedure IdleProcedure { get { return mIdleProcedure; } }

    public List<ChatMessage> MiniMessageList { get { return mMiniMessageList; } }

    /// <summary>
    /// Re-enabling after Start ends whatever state was running and resets the widget to idle.
    /// </summary>
    protected override void OnEnabled()
    {
        if (mIsStartup)
        {
            SwitchProcedure(mIdleProcedure);
        }
    }

    private void Update()
    {
        if (mCurrentProcedure != null)
            mCurrentProcedure.Update();
    }

    private void Start()
    {
        mIsStartup = true;
        mMiniMessageList = Data.PlayerDataMgr.Chat.MiniMessageList;
        mShowProcedure = new MiniChatProcedureShow(this);
        mHideProcedure = new MiniChatProcedureHide(this);
        mIdleProcedure = new MiniChatProcedureIdle(this);

        ChatBtn.onClick.AddListener(OnChatClick);

        SwitchProcedure(mIdleProcedure);
        // The subclass hook runs after the idle state has already started.
        OnStart();
    }

    /// <summary>
    /// Passing null ends the current state and leaves none running, so Update does nothing.
    /// </summary>
    public void SwitchProcedure(MiniChatProcedure procedure)
    {
        if (mCurrentProcedure != null)
            mCurrentProcedure.End();

        mCurrentProcedure = procedure;

        if (mCurrentProcedure != null)
            mCurrentProcedure.Start();
    }

    private void OnChatClick()
    {
        // 无法连接聊天服务器，弹出提示
        if (!Data.PlayerDataMgr.Chat.IsChatServerConnected)
        {
            // 无法连接到聊天服务器
            GameUI.Open(PanelId.alert, DbcManager.GetUIText(UIText.alert_cannot_connect_to_chat_server)); 
            return;
        }

        // Submit versions open the chat panel without checking whether the chat function is
        // unlocked.
        if (GameConfig.IsSubmitVersion())
        {
            GameUI.Open(PanelId.chat);
        }
        else
        {
            string errMsg;
            // When the function is locked, errMsg carries the text shown in the alert.
            bool isOpened = Logic.IsFunctionOpenedWithDesc(FunctionType.chat, out errMsg);
            if (isOpened)
            {
                GameUI.Open(PanelId.chat);
            }
            else
            {
                GameUI.Open(PanelId.alert, errMsg);
            }
        }
    }
}
