/*
 * Icon slot for an awakening essence showing held over needed count. It shows the shared essence
 * tooltip while the left button is held on it or when a press slides onto it, and hides the
 * tooltip on release or exit.
 */
using garravex;
using commdef;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TooltipEssenceSlot : MonoBehaviour,
    IPointerDownHandler, IPointerUpHandler,
    IPointerEnterHandler, IPointerExitHandler
{
	public Image EessenceIcon;
	public Text Count;
    public Image SelectedMark;

    private Tooltip mEssenceTooltip;
    private AWAKEN_MATERIAL mType;
    private ESSENCE_LEVEL mLevel;

	/// <summary>
	/// Write-only; if the tooltip stays unset, hiding only clears the selected mark.
	/// </summary>
	public Tooltip EssenceTooltip
	{
		set
		{
			mEssenceTooltip = value;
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
        // Lets the tip follow a press that slides from slot to slot.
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
        // A type or level of 0 means the slot has not been set, so no tip or mark appears.
        if((int)mType != 0 && (int)mLevel != 0)
        {
            SelectedMark.gameObject.SetActive(true);
            UITooltip.ShowEssenceTip(mType, mLevel, mEssenceTooltip);
        }
    }

    private void HideToolTip()
    {
        SelectedMark.gameObject.SetActive(false);
        if (null != mEssenceTooltip)
        {
            mEssenceTooltip.gameObject.SetActive(false);
        }
    }

	public void Set(int count,int needCount,AWAKEN_MATERIAL type,ESSENCE_LEVEL level)
	{
        mType = type;
        mLevel = level;

        EssenceDesc conf = DbcManager.GetEssenceDesc(type);
        // Level is a 1-based index into name_info, so it must be at least 1.
        EssenceDesc.NameInfo info = conf.name_info[(int)level-1];
        EessenceIcon.sprite = common.Logic.LoadSprite ("Prefab/Icon/Common", info.icon);
        // The count text, such as "3/5", is coloured one way while short of the need and another
        // way once met, as in "5/5".
        Count.text = count < needCount ? UIUtility.EncodeColor(206, 103, 110, string.Format("{0}/{1}", count, needCount)) : UIUtility.EncodeColor(205, 230, 240, string.Format("{0}/{1}", count, needCount));
	}
}
