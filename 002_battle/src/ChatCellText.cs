/*
 * Shows a player's chat message: the name in brackets, the filtered text with an optional time-ago
 * suffix, and a content width fitted beside the name. Clicking the name asks the server for that
 * user's chat info.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using pb;
using common;

public class ChatCellText : MonoBehaviour
{
    public Text UserName;
    public Text Content;
    public Button UserNameBtn;

    private long mUserId;

    void Start()
    {
        UserNameBtn.onClick.AddListener(OnUserClick);
    }

    public void Refresh(long userId, string userName, string text, bool showTime = false, long timeUtc = 0)
    {
        mUserId = userId;

        // Filtering with DbcManager.FilterText happens before display, so the raw text is never
        // assigned to the label.
        string filteredText = Logic.FilterText(text, DbcManager.FilterText);
        UserName.text = string.Format("[{0}]", userName);
        Content.text = showTime ?
            filteredText + UIUtility.EncodeColorNSize(146, 106, 48, 22, string.Format("({0})", Logic.GetTimeAgo(Data.PlayerDataMgr.GetUtcNow(), timeUtc))) :
            filteredText;
        RectTransform pLayoutRect = transform.parent as RectTransform;
        Vector2 size = Content.rectTransform.sizeDelta;
        size.x = pLayoutRect.sizeDelta.x - UserName.preferredWidth - 6;
        Content.rectTransform.sizeDelta = size;
    }

    private void OnUserClick()
    {
        // A user id of zero counts as no user, and clicking your own name sends nothing.
        if (mUserId == 0) return;
        if (Data.PlayerDataMgr.User.Id == mUserId) return;
        
        Session.SendMessage<user.C_QUERY_CHAT_USER_INFO>(OPCODE.USER_C_QUERY_CHAT_USER_INFO,
            new user.C_QUERY_CHAT_USER_INFO { user_id = mUserId });
    }
}
