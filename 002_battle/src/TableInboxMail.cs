/*
 * Inbox mail tab. Each time it is shown it asks the server for the mail list, sorts the reply by
 * soonest expiry and feeds it to a ScrollOptimizer1 grid of InboxMailBar cells. When a receive
 * request succeeds it plays a sound, drops that mail from the list, redraws the grid and opens the
 * rune popup for any runes returned; failures show an alert. The refresh button repeats the list
 * request.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TableInboxMail : PanelTable
{
    /// <summary>
    /// Orders mails by expire_utc ascending, so the mail that expires first is listed first; equal
    /// times compare as 0.
    /// </summary>
    private class GiftSortCompare : IComparer<pb.mail.MailData>
    {
        public int Compare(pb.mail.MailData a, pb.mail.MailData b)
        {
            if (a.expire_utc < b.expire_utc)
            {
                return -1;
            }
            if (a.expire_utc > b.expire_utc)
            {
                return 1;
            }
            return 0;
        }
    }

    public Text ExpiredInstruction;

    public ScrollRect GiftScroll;

    public UIGridLayoutGroup GridLayoutGroup;

    public Button RefreshBtn;

    public Text RefreshBtnName;

    private Object mCellPrefab;

    private ScrollOptimizer1 mScrollOptimizer;

    /// <summary>
    /// After each list reply this is the message's own list; a row index handed to the cell
    /// callbacks indexes into it.
    /// </summary>
    private List<pb.mail.MailData> mMailList = new List<pb.mail.MailData>();

    private void Update()
    {
        if (mScrollOptimizer != null)
        {
            mScrollOptimizer.Update();
        }
    }

    protected override void OnStart()
    {
        RegisterProtocolEvent<pb.mail.S_GET_MAIL_LIST>(pb.OPCODE.MAIL_S_GET_MAIL_LIST, OnGetMailGiftList);
        RegisterProtocolEvent<pb.mail.S_RECEIVE_MAIL>(pb.OPCODE.MAIL_S_RECEIVE_MAIL, OnReceiveMailGift);
        RefreshBtnName.text = DbcManager.GetUIText(garravex.UIText.btn_refresh);
        RefreshBtn.onClick.AddListener(OnRefreshClick);
        mCellPrefab = ResourceManager.Load("Prefab/City/Inbox", "InboxMailBar");
        mScrollOptimizer = new ScrollOptimizer1(GridLayoutGroup, OnBuildCell, OnUpdateCell);
    }

    protected override void OnTableShow()
    {
        Session.SendMessage(pb.OPCODE.MAIL_C_GET_MAIL_LIST, new pb.mail.C_GET_MAIL_LIST());
    }

    private void OnGetMailGiftList(pb.mail.S_GET_MAIL_LIST msg)
    {
        // The message's list is kept and sorted in place; sorting is skipped for zero or one mail.
        mMailList = msg.mail;
        if (mMailList.Count > 1)
        {
            mMailList.Sort(new GiftSortCompare());
        }
        // The cell count is set before the grid is started and redrawn, so the grid is sized to
        // the new list.
        mScrollOptimizer.SetMaxCell(mMailList.Count);
        mScrollOptimizer.start = true;
        mScrollOptimizer.UpdateCell();
    }

    private void OnReceiveMailGift(pb.mail.S_RECEIVE_MAIL msg)
    {
        switch (msg.error_code)
        {
            case pb.mail.S_RECEIVE_MAIL.ERROR_CODE.OK:
                {
                    SeManager.Play(Data.PlayerDataMgr.Config.SeComGetItem);
                    // Removes only the first mail whose id matches. If none matches, the list is
                    // unchanged but the grid is still redrawn.
                    int i = 0;
                    for (int count = mMailList.Count; i < count; i++)
                    {
                        if (mMailList[i].mail_id == msg.mail_id)
                        {
                            mMailList.RemoveAt(i);
                            break;
                        }
                    }
                    mScrollOptimizer.SetMaxCell(mMailList.Count);
                    mScrollOptimizer.UpdateCell();
                    // The rune list from the reply is passed on as is; PanelMailRune uses it up
                    // one rune per popup.
                    if (msg.rune.Count > 0)
                    {
                        GameUI.Open(garravex.PanelId.mail_rune, msg.rune);
                    }
                    break;
                }
            case pb.mail.S_RECEIVE_MAIL.ERROR_CODE.CARD_BAG_FULL:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_card_bag_full));
                break;
            case pb.mail.S_RECEIVE_MAIL.ERROR_CODE.RUNE_BAG_FULL:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_rune_bag_full));
                break;
            default:
                GameUI.Open(garravex.PanelId.alert, DbcManager.GetUIText(garravex.UIText.alert_unknow_error));
                Debugger.LogError("领取邮件礼品失败，错误码：" + msg.error_code);
                break;
        }
    }

    /// <summary>
    /// Returns null for indexes past the last mail and a new instance of the mail bar prefab
    /// otherwise.
    /// </summary>
    private GameObject OnBuildCell(int index)
    {
        return (index >= mMailList.Count) ? null : Object.Instantiate(mCellPrefab) as GameObject;
    }

    /// <summary>
    /// Ignores indexes past the list end; the cells are expected to carry an InboxMailBar
    /// component.
    /// </summary>
    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < mMailList.Count)
        {
            InboxMailBar inboxMailBar = cell as InboxMailBar;
            inboxMailBar.Refresh(mMailList[index]);
        }
    }

    private void OnRefreshClick()
    {
        Session.SendMessage(pb.OPCODE.MAIL_C_GET_MAIL_LIST, new pb.mail.C_GET_MAIL_LIST());
    }
}
