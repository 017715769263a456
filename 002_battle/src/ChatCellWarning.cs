/*
 * Renders a warning chat line with the same bracketed notice title that a notice uses. The content
 * is fitted to the parent width minus the title width and a 6-unit gap.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatCellWarning : MonoBehaviour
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
