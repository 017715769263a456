/*
 * Puts a guide arrow on a chapter battle bar while the step's type matches and guide_value_1
 * equals its battle id, and removes it otherwise.
 */
using UnityEngine;

public class NewbieIndicatorPointChapterBattleButton : NewbieIndicatorPoint
{
    public ChapterBattleBar BattleBar;

    protected override void OnIndicatorEnable()
    {
    }
    protected override void OnUpdate()
    {
        if (null == Singleton<NewbieGuideData>.Instance.StepData
            || Singleton<NewbieGuideData>.Instance.StepData.guide_type != mGuideType
            || Singleton<NewbieGuideData>.Instance.StepData.guide_value_1 != BattleBar.BattleId)
        {
            DestroyIndicator();
            return;
        }

        // The AddCanvas call here is repeated by the base Update until a parent canvas is found.
        if (null == mIndicator)
        {
            BuildIndicator();
            AddCanvas();
        }
    }
}
