/*
 * On Start, takes the canvas of the nearest PanelBase parent, or else of a MainUI parent, and
 * lifts this object's Canvas sorting order above it. If neither is found, nothing changes.
 */
using UnityEngine;

public class SetCanvasOrderOnStart : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        SetOrderInLayer(gameObject);
    }

    private void SetOrderInLayer(GameObject go)
    {
        Canvas parentCanvas = null;
        PanelBase panelBase = go.GetComponentInParent<PanelBase>();
        if (null != panelBase) // 战斗界面内的UI
        {
            parentCanvas = panelBase.Canvas;
        }
        else // 主界面内的UI
        {
            MainUI mainUI = go.GetComponentInParent<MainUI>();
            if (null != mainUI)
            {
                parentCanvas = mainUI.Canvas;
            }
        }
        
        if (null == parentCanvas)
        {
            return;
        }

        int order = parentCanvas.sortingOrder;
        Canvas canvas = go.GetComponent<Canvas>();
        // The order is added to the current value: a parent at 10 and an own order of 2 give 13.
        canvas.sortingOrder += order + 1;
    }
}
