/*
 * Shows one activity's icon and countdown, with a tooltip that is visible while the left button is
 * held on it. A press shows the tooltip, and a release or the pointer leaving hides it. Entering
 * while UITooltip reports a held press also shows it. Refresh stores the activity type, loads its
 * icon from the activity type table and sets the countdown expiry.
 */
using commdef;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class OpeningActivitySlot : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
    public Image ActivityIcon;
    public Countdown Countdown;
    public Tooltip ActicityTooltip;

    private GAME_ACTIVITY_TYPE mActivityType;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (eventData.button != PointerEventData.InputButton.Left)
        {
            return;
        }
        ShowToolTip();
    }

    private void ShowToolTip()
    {
        // Type 0 is the field's default before any Refresh, so no tooltip is shown for it.
        if (0 != mActivityType)
        {
            UITooltip.ShowActivityTip(mActivityType, ActicityTooltip);
        }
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
        // Exit hides the tooltip whatever the button, unlike the press and release handlers.
        HideToolTip();
    }
    
    private void HideToolTip()
    {
        ActicityTooltip.gameObject.SetActive(false);
    }

    public void Refresh(GameActivityInfo.SubactivityInfo subactivityInfo)
    {
        mActivityType = subactivityInfo.Type;
        garravex.GameActivityType gameActivityType = DbcManager.GetGameActivityType(mActivityType);
        ActivityIcon.sprite = common.Logic.LoadSprite("Prefab/Icon/Common", gameActivityType.icon);
        Countdown.ExpiredUtc = subactivityInfo.ExpiredUtc;

        // An open tooltip is filled again so it shows the new activity; a closed one stays closed.
        if (ActicityTooltip.gameObject.activeSelf)
        {
            UITooltip.ShowActivityTip(mActivityType, ActicityTooltip);
        }
    }
}
