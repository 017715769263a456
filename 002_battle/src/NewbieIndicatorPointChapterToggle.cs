/*
 * Puts a guide arrow on a chapter toggle while the step's type matches and guide_value_1 equals
 * its chapter id, and removes it otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewbieIndicatorPointChapterToggle : NewbieIndicatorPoint
{
    public ChapterCheck ChapterCheck;

    protected override void OnIndicatorEnable()
    {
    }

    protected override void OnUpdate()
    {
        if (null == Singleton<NewbieGuideData>.Instance.StepData
            || Singleton<NewbieGuideData>.Instance.StepData.guide_type != mGuideType
            || Singleton<NewbieGuideData>.Instance.StepData.guide_value_1 != ChapterCheck.ChapterId)
        {
            DestroyIndicator();
            return;
        }

        // The arrow is built once; later frames keep it while the step still names this chapter.
        if (null == mIndicator)
        {
            BuildIndicator();
            AddCanvas();
        }
    }
}
