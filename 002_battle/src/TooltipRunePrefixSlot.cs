/*
 * Press target for a rune prefix that shows the shared prefix tooltip while pressed or entered
 * during a press, and hides it on release or exit. The tooltip and the prefix type are both set
 * from outside through write-only properties; this component draws nothing itself beyond the
 * selected mark.
 */
using garravex;
using commdef;
using UnityEngine;
using UnityEngine.EventSystems;

public class TooltipRunePrefixSlot : MonoBehaviour,
    IPointerDownHandler, IPointerUpHandler,
    IPointerEnterHandler, IPointerExitHandler
{
    public GameObject SelectedMark;
    private Tooltip mPrefixTooltip;
    private RUNE_PREFIX mPrefixType;

	public Tooltip PrefixTooltip
	{
		set
		{
			mPrefixTooltip = value;
		}
	}

    /// <summary>
    /// Must be set before a press for the tip to appear.
    /// </summary>
    public RUNE_PREFIX PrefixType
    {
        set
        {
            mPrefixType = value;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (eventData.button != PointerEventData.InputButton.Left)
        {
            return;
        }
        
        ShowToolTip();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (eventData.button != PointerEventData.InputButton.Left)
        {
            return;
        }
        
        HideToolTip();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (UITooltip.IsPointerDown())
        {
            ShowToolTip();
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        HideToolTip();
    }

    private void ShowToolTip()
    {
        // Prefix value 0 counts as unset, so no tip or mark appears.
        if((int)mPrefixType != 0)
        {
            SelectedMark.SetActive(true);
            UITooltip.ShowRunePrefixTip(mPrefixType, mPrefixTooltip);
        }
    }

    private void HideToolTip()
    {
        SelectedMark.SetActive(false);
        // Hiding tolerates a missing tooltip and always clears the mark.
        if (null != mPrefixTooltip)
        {
            mPrefixTooltip.gameObject.SetActive(false);
        }
    }
}
