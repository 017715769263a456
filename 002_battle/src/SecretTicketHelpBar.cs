/*
 * Fills one help bar with a section title and its built content, then resizes the background so
 * the bar's height fits the text.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using common;
using garravex;

public class SecretTicketHelpBar : ScrollCell
{
	public RectTransform BackgroundRect;
	public LayoutElement LayoutElement;
	public Text Title;
	public Text Content;
	
	public void Refresh(HelpSection dbcHelpSection)
	{
		Title.text = DbcManager.GetGlobalText(dbcHelpSection.name_lang_id);
		
		Content.text = Logic.BuildHelpContent(dbcHelpSection.section, dbcHelpSection.section.Length).ToString();
		
		// The content text's preferred height plus the absolute value of its y offset. For
		// example, 120 with an offset of -30 gives 150.
		float backgroundHeight = Content.preferredHeight + Math.Abs(Content.rectTransform.anchoredPosition.y);
		
		Vector2 backgroundSizeDelta = BackgroundRect.sizeDelta;
		// Updates only on change, and sets the LayoutElement height too so the enclosing layout
		// uses the new size.
		if (!backgroundSizeDelta.y.Equals(backgroundHeight))
		{
			Vector2 temp = BackgroundRect.sizeDelta;
			temp.y = backgroundHeight;
			BackgroundRect.sizeDelta = temp;
			
			LayoutElement.preferredHeight = backgroundHeight;
		}
	}
}
