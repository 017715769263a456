/*
 * Guides a gem swap on the battle board. While the current step has this type, it marks the two
 * gem slots named by guide_value_1 and guide_value_2, lifts them and a swap arrow above the guide
 * mask, and turns the arrow to fit the direction between the slots. It does not derive from
 * NewbieIndicatorPoint; it adds and removes its own canvases on both slots and on itself.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class NewbieIndicatorPointMatchGem : MonoBehaviour
{
    public BattleUI BattleUI;
    public string GuideTypeName;
    private garravex.NewbieGuideType mGuideType;

    private GameObject mIndicator;
    private GemSlot mGemSlot1;
    private GemSlot mGemSlot2;

    private void Start()
    {
        try
        {
            // Parsed once in Start; on failure the type keeps its default value.
            mGuideType = (garravex.NewbieGuideType)Enum.Parse(typeof(garravex.NewbieGuideType), GuideTypeName, true);
        }
        catch (Exception e)
        {
            Debugger.LogException(e);
        }
    }

    private void Update()
    {
        if (null == Singleton<NewbieGuideData>.Instance.StepData 
            || Singleton<NewbieGuideData>.Instance.StepData.guide_type != mGuideType)
        {
            DestroyIndicator();
            return;
        }

        // The slots and arrow are set up once while the step matches, and the next mismatch
        // removes them.
        if (null == mIndicator)
        {
            GemSlot[,] gemArray = BattleUI.GemArray;
            int gemMatrixSize = BattleUI.GemMatrixSize;

            // Each value is a row-major index into the square board, and the array is indexed
            // column first. Example: size 6 and value 14 give column 2, row 2.
            int column1 = Singleton<NewbieGuideData>.Instance.StepData.guide_value_1 % gemMatrixSize;
            int row1 = Singleton<NewbieGuideData>.Instance.StepData.guide_value_1 / gemMatrixSize;
            mGemSlot1 = gemArray[column1, row1];

            int column2 = Singleton<NewbieGuideData>.Instance.StepData.guide_value_2 % gemMatrixSize;
            int row2 = Singleton<NewbieGuideData>.Instance.StepData.guide_value_2 / gemMatrixSize;
            mGemSlot2 = gemArray[column2, row2];

            Vector3 indicatorRotation;
            Vector3 fingerRotation;
            // When the second value is one full row later, both the arrow and the finger turn 180
            // degrees. Example: size 6 with values 14 and 20. On a board of size 1 this test also
            // catches a difference of 1, because it is checked first.
            if (Singleton<NewbieGuideData>.Instance.StepData.guide_value_1 + gemMatrixSize == Singleton<NewbieGuideData>.Instance.StepData.guide_value_2)
            {
                indicatorRotation = Vector3.forward * 180f;
                fingerRotation = Vector3.forward * 180f;
            }
            else if (Singleton<NewbieGuideData>.Instance.StepData.guide_value_1 - 1 == Singleton<NewbieGuideData>.Instance.StepData.guide_value_2)
            {
                indicatorRotation = Vector3.forward * -90f;
                fingerRotation = Vector3.zero;
            }
            else if (Singleton<NewbieGuideData>.Instance.StepData.guide_value_1 + 1 == Singleton<NewbieGuideData>.Instance.StepData.guide_value_2)
            {
                indicatorRotation = Vector3.forward * 90f;
                fingerRotation = Vector3.forward * 180f;
            }
            else
            {
                // Any other pair, including slots that are not neighbours, leaves both unrotated.
                indicatorRotation = fingerRotation = Vector3.zero;
            }

            BuildIndicator(indicatorRotation, fingerRotation);
            AddCanvas();
        }
    }

    private void DestroyIndicator()
    {
        if (null == mIndicator)
            return;
        // Removes the raycaster and canvas AddCanvas put on each slot, then this object's canvas.
        Destroy(mGemSlot1.GetComponent<GraphicRaycaster>());
        Destroy(mGemSlot1.GetComponent<Canvas>());
        mGemSlot1 = null;

        Destroy(mGemSlot2.GetComponent<GraphicRaycaster>());
        Destroy(mGemSlot2.GetComponent<Canvas>());
        mGemSlot2 = null;

        Destroy(gameObject.GetComponent<Canvas>());
        
        Destroy(mIndicator);
        mIndicator = null;
    }

    private void AddCanvas()
    {
        int highestOrderInLayer = -10000;
        Canvas[] components = this.GetComponentsInParent<Canvas>(true);
        for (int i = 0; i < components.Length; ++i)
        {
            highestOrderInLayer = Mathf.Max(highestOrderInLayer, components[i].sortingOrder);
        }
        // With no parent canvas, the start order of the prompt sorting layer from GameConfig is
        // used instead.
        if (highestOrderInLayer == -10000)
        {
            GameConfig.SortingLayer2OrderStart.TryGetValue(SortingLayer.prompt, out highestOrderInLayer);
        }
        Singleton<NewbieGuideData>.Instance.Mask.sortingOrder = highestOrderInLayer + 10;

        Canvas canvas1 = mGemSlot1.gameObject.AddComponent<Canvas>();
        canvas1.overrideSorting = true;
        // Example: a highest parent order of 100 puts the mask at 110, both slots at 111 and this
        // object at 112, so the arrow draws over the gems. Only the slots get raycasters, so they
        // take the clicks.
        canvas1.sortingOrder = Singleton<NewbieGuideData>.Instance.Mask.sortingOrder + 1;
        mGemSlot1.gameObject.AddComponent<GraphicRaycaster>();

        Canvas canvas2 = mGemSlot2.gameObject.AddComponent<Canvas>();
        canvas2.overrideSorting = true;
        canvas2.sortingOrder = Singleton<NewbieGuideData>.Instance.Mask.sortingOrder + 1;
        mGemSlot2.gameObject.AddComponent<GraphicRaycaster>();

        // A canvas already on this object is reused rather than added again.
        Canvas canvas = this.gameObject.GetComponent<Canvas>();
        if (null == canvas)
        {
            canvas = gameObject.AddComponent<Canvas>();
        }
        canvas.overrideSorting = true;
        canvas.sortingOrder = canvas2.sortingOrder + 1;
    }

    private void BuildIndicator(Vector3 rotation, Vector3 fingerRotation)
    {
        UnityEngine.Object prefab = ResourceManager.Load("Prefab/Newbie", "NewbieGuideChange");
        mIndicator = UnityEngine.Object.Instantiate(prefab) as GameObject;
        mIndicator.transform.SetParent(this.transform);
        mIndicator.transform.localScale = Vector3.one;
        // The arrow is centred halfway between the two slots' local positions.
        mIndicator.transform.localPosition = (mGemSlot1.transform.localPosition + mGemSlot2.transform.localPosition) / 2f;
        mIndicator.transform.Rotate(rotation);
        // The finger child is turned separately from the whole arrow.
        mIndicator.GetComponent<NewbieGuideMatchGem>().Finger.Rotate(fingerRotation);
    }
}
