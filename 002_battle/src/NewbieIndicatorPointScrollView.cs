/*
 * Locks a scroll view on both axes while the current guide step has one of the listed guide types,
 * and restores the axes' original settings otherwise.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NewbieIndicatorPointScrollView : MonoBehaviour
{
    public ScrollRect ScrollView;
    public string[] GuideTypeName;

    private bool mHorizontal;
    private bool mVertical;

    private List<garravex.NewbieGuideType> mGuideType = new List<garravex.NewbieGuideType>();

    private void Start()
    {
        // Captured once in Start. Outside matching steps, Update writes these back every frame,
        // overriding any later change to the flags.
        mHorizontal = ScrollView.horizontal;
        mVertical = ScrollView.vertical;
        for(int i = 0; i < GuideTypeName.Length; ++i)
        {
            try
            {
                // Names that fail to parse are logged and skipped, so the list can hold fewer
                // entries than GuideTypeName.
                mGuideType.Add((garravex.NewbieGuideType)Enum.Parse(typeof(garravex.NewbieGuideType), GuideTypeName[i], true));
            }
            catch (Exception e)
            {
                Debugger.LogException(e);
            }
        }
    }

    private void Update()
    {
        if(null == Singleton<NewbieGuideData>.Instance.StepData || !mGuideType.Contains(Singleton<NewbieGuideData>.Instance.StepData.guide_type))
        {
            ScrollView.horizontal = mHorizontal;
            ScrollView.vertical = mVertical;
            return;
        }

        ScrollView.horizontal = false;
        ScrollView.vertical = false;
    }
}
