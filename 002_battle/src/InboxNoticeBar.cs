/*
 * One row of the inbox notice list. Refresh shows the notice date, title and content, then resizes
 * the row so it fits the content. Both overloads do the same work, one from a server notice and
 * one from loose values.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class InboxNoticeBar : ScrollCell
{
    public RectTransform BackgroundRect;

    public LayoutElement LayoutElement;

    public Text NoticeDate;

    public Text Title;

    public Text Content;

    public void Refresh(pb.mail.MailNotice notice)
    {
        // Seconds since 1970 are added to an unspecified-kind date, which ToLocalTime treats as
        // UTC, so the date shows in the device's time zone.
        DateTime localTime = DateTime.Parse("1970-01-01 00:00:00").AddSeconds(notice.notice_utc).ToLocalTime();
        NoticeDate.text = localTime.ToString("yyyy.MM.dd");
        Title.text = notice.title;
        Content.text = notice.content;
        // Height is the text's preferred height plus its vertical offset and a 22 unit margin,
        // e.g. 100 + |-40| + 22 = 162. The early return skips writing when the height is
        // unchanged.
        float height = Content.preferredHeight + Mathf.Abs(Content.rectTransform.anchoredPosition.y) + 22f;
        if (BackgroundRect.sizeDelta.y.Equals(height))
        {
            return;
        }
        Vector2 sizeDelta = BackgroundRect.sizeDelta;
        sizeDelta.y = height;
        BackgroundRect.sizeDelta = sizeDelta;
        LayoutElement.preferredHeight = height;
    }

    public void Refresh(long utc, string title, string content)
    {
        DateTime localTime = DateTime.Parse("1970-01-01 00:00:00").AddSeconds(utc).ToLocalTime();
        NoticeDate.text = localTime.ToString("yyyy.MM.dd");
        Title.text = title;
        Content.text = content;
        float height = Content.preferredHeight + Mathf.Abs(Content.rectTransform.anchoredPosition.y) + 22f;
        if (BackgroundRect.sizeDelta.y.Equals(height))
        {
            return;
        }
        Vector2 sizeDelta = BackgroundRect.sizeDelta;
        sizeDelta.y = height;
        BackgroundRect.sizeDelta = sizeDelta;
        LayoutElement.preferredHeight = height;
    }
}
