/*
 * Renders a GM chat line with a fixed "[GM]" title, and sizes the content to the parent's width
 * minus the title width and a 6-unit gap.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatCellGM : MonoBehaviour
{
    public Text Title;
    public Text Content;

    public void Refresh(string text)
    {
        Title.text = "[GM]";
        Content.text = text;
        RectTransform pLayoutRect = transform.parent as RectTransform;
        Vector2 size = Content.rectTransform.sizeDelta;
        size.x = pLayoutRect.sizeDelta.x - Title.preferredWidth - 6;
        Content.rectTransform.sizeDelta = size;
    }
}
