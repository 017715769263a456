/*
 * Renders a notice chat line with the localized notice title in brackets. The content width is the
 * parent width minus the title width minus 6, for example 400 − 60 − 6 = 334.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatCellNotice : MonoBehaviour
{
    public Text Title;
    public Text Content;

    public void Refresh(string text)
    {
        Title.text = string.Format("[{0}]", DbcManager.GetUIText(garravex.UIText.text_notice));
        Content.text = text;
        RectTransform pLayoutRect = transform.parent as RectTransform;
        Vector2 size = Content.rectTransform.sizeDelta;
        size.x = pLayoutRect.sizeDelta.x - Title.preferredWidth - 6;
        Content.rectTransform.sizeDelta = size;
    }
}
