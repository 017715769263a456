/*
 * Loads the city scene at step start unless it is already loaded, clearing the cached battle jump
 * first.
 */
using UnityEngine;

public class NewbieIndicatorAutoEnterCity : NewbieIndicator
{
    protected override void OnBegin()
    {
        if (SceneLoader.LoadedScene != SceneType.city)
        {
            Singleton<GameUICache>.Instance.BattleJump = null;
            SceneLoader.Load(SceneType.city, SceneType.nil);
        }
    }
}
