/*
 * Base for components that put a guide arrow on a UI element while the current guide step targets
 * it. On enable, the guide type name is parsed and the subclass hook runs. After that, each frame
 * the subclass's OnUpdate builds or destroys the arrow, and AddCanvas lifts this element above the
 * guide mask.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public abstract class NewbieIndicatorPoint : MonoBehaviourEx
{
    public string GuideTypeName;
    protected garravex.NewbieGuideType mGuideType;

    protected GameObject mIndicator;
    private bool mIsReady;
    private bool mCanvasAdded;

    protected abstract void OnIndicatorEnable();
    protected abstract void OnUpdate();

    protected override void OnEnabled()
    {
        // Parsing only happens while the type is still nil, so a failed parse is retried on the
        // next enable.
        if(garravex.NewbieGuideType.nil == mGuideType)
        {
            try
            {
                mGuideType = (garravex.NewbieGuideType)Enum.Parse(typeof(garravex.NewbieGuideType), GuideTypeName, true);
            }
            catch(Exception e)
            {
                Debugger.LogException(e);
            }
        }
        OnIndicatorEnable();
        // Runs one update at once so the arrow is correct on the enabling frame.
        Update();
    }

    private void Update()
    {
        OnUpdate();
        AddCanvas();
    }

    protected void DestroyIndicator()
    {
        if(null == mIndicator)
            return;
        Destroy(this.GetComponent<GraphicRaycaster>());
        Destroy(this.GetComponent<Canvas>());
        Destroy(mIndicator);
        mIndicator = null;
        mIsReady = false;
        mCanvasAdded = false;
    }

    protected void AddCanvas()
    {
        // Proceeds only after BuildIndicator, and once per built arrow; DestroyIndicator resets
        // both flags.
        if(false == mIsReady || mCanvasAdded)
            return;

        int highestOrderInLayer = -10000;
        Canvas[] components = this.GetComponentsInParent<Canvas>(true);
        for(int i = 0; i < components.Length; ++i)
        {
            highestOrderInLayer = Mathf.Max(highestOrderInLayer, components[i].sortingOrder);
        }
        // With no parent canvas the sentinel stays, and mCanvasAdded stays false so the next
        // Update retries.
        if (highestOrderInLayer == -10000)
        {
            mCanvasAdded = false;
            return;
        }
        else
            mCanvasAdded = true;

        // Example: parent canvases at orders 5 and 20 put the mask at 30 and this element at 31.
        // Its own canvas and raycaster let it draw and take clicks above the mask.
        Singleton<NewbieGuideData>.Instance.Mask.sortingOrder = highestOrderInLayer + 10;

        Canvas canvas = gameObject.AddComponent<Canvas>();
        canvas.overrideSorting = true;
        canvas.sortingOrder = Singleton<NewbieGuideData>.Instance.Mask.sortingOrder + 1;
        gameObject.AddComponent<GraphicRaycaster>();
    }

    protected void BuildIndicator()
    {
        UnityEngine.Object prefab = ResourceManager.Load("Prefab/Newbie", "NewbieGuideArrow");
        mIndicator = UnityEngine.Object.Instantiate(prefab) as GameObject;
        RectTransform rectTransform = mIndicator.transform as RectTransform;
        rectTransform.SetParent(this.transform);
        rectTransform.localScale = Vector3.one;
        rectTransform.anchoredPosition = Vector2.zero;
        mIsReady = true;
    }
}
