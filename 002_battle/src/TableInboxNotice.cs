/*
 * Inbox notice tab. Each time it is shown it requests the notice list, copies the reply into its
 * own list sorted newest first, and lets ScrollOptimizer2 build and fill InboxNoticeBar rows for
 * it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TableInboxNotice : PanelTable
{
    /// <summary>
    /// Orders notices by notice_utc descending, so the latest notice comes first; ties compare as
    /// 0.
    /// </summary>
    private class NoticeSortCompare : IComparer<pb.mail.MailNotice>
    {
        public int Compare(pb.mail.MailNotice a, pb.mail.MailNotice b)
        {
            if (a.notice_utc > b.notice_utc)
            {
                return -1;
            }
            if (a.notice_utc < b.notice_utc)
            {
                return 1;
            }
            return 0;
        }
    }

    public ScrollRect NoticeScroll;

    private Object mCellPrefab;

    private ScrollOptimizer2 mScrollOptimizer;

    private List<pb.mail.MailNotice> mNoticeList = new List<pb.mail.MailNotice>();

    private void Update()
    {
        if (mScrollOptimizer != null)
        {
            mScrollOptimizer.Update();
        }
    }

    protected override void OnStart()
    {
        RegisterProtocolEvent<pb.mail.S_GET_NOTICE_LIST>(pb.OPCODE.MAIL_S_GET_NOTICE_LIST, OnGetMailNoticeList);
        mCellPrefab = ResourceManager.Load("Prefab/City/Inbox", "InboxNoticeBar");
        // This optimizer is started here, before any notices arrive, while the mail tab starts its
        // grid on the first list reply.
        mScrollOptimizer = new ScrollOptimizer2(NoticeScroll.content, OnBuildCell, OnUpdateCell, 1);
        mScrollOptimizer.start = true;
    }

    protected override void OnTableShow()
    {
        Session.SendMessage(pb.OPCODE.MAIL_C_GET_NOTICE_LIST, new pb.mail.C_GET_NOTICE_LIST());
    }

    private void OnGetMailNoticeList(pb.mail.S_GET_NOTICE_LIST msg)
    {
        // Cleared and refilled rather than replaced, so the table keeps its own list object; an
        // empty reply leaves zero rows.
        mNoticeList.Clear();
        if (msg.notice.Count > 0)
        {
            mNoticeList.AddRange(msg.notice);
        }
        if (mNoticeList.Count > 1)
        {
            mNoticeList.Sort(new NoticeSortCompare());
        }
        // maxCell is set before UpdateCell so rows are built for the new count.
        mScrollOptimizer.maxCell = mNoticeList.Count;
        mScrollOptimizer.UpdateCell();
    }

    private GameObject OnBuildCell(int index)
    {
        return (index >= mNoticeList.Count) ? null : Object.Instantiate(mCellPrefab) as GameObject;
    }

    private void OnUpdateCell(int index, ScrollCell cell)
    {
        if (index < mNoticeList.Count)
        {
            InboxNoticeBar inboxNoticeBar = cell as InboxNoticeBar;
            inboxNoticeBar.Refresh(mNoticeList[index]);
        }
    }
}
