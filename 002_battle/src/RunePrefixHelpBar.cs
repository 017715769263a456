/*
 * Scroll cell showing one rune prefix's name and description. Refresh fills both texts, then
 * resizes the background and layout height to fit the description.
 */
using static Data;
using pb;
using garravex;
using common;
using UnityEngine;
using UnityEngine.UI;
using commdef;

public class RunePrefixHelpBar : ScrollCell
{
    public RectTransform BackgroundRect;
    public LayoutElement LayoutElement;
    public Text Title;
    public Text Content;

    public void Refresh(RUNE_PREFIX prefixType)
    {
        RunePrefix runePrefix = DbcManager.GetRunePrefix(prefixType);
        Title.text = DbcManager.GetGlobalText(runePrefix.name_lang_id);
        Content.text = Logic.GetRunePrefixDescWithColon(prefixType);

        // Height is the text's preferred height, plus its vertical distance from the anchor, plus
        // 10; for example, 120 + 30 + 10 = 160. The sizes are written only when this height
        // differs from the current one.
        float height = Content.preferredHeight +
            Mathf.Abs(Content.rectTransform.anchoredPosition.y) + 10;
        if (!BackgroundRect.sizeDelta.y.Equals(height))
        {
            Vector2 sizeDelta = BackgroundRect.sizeDelta;
            sizeDelta.y = height;
            BackgroundRect.sizeDelta = sizeDelta;
            LayoutElement.preferredHeight = height;
        }
    }
}
