/*
 * Polls every frame and finishes the step once the city scene is the loaded scene.
 */
using UnityEngine;

public class NewbieCompleterEnterCityScene : NewbieCompleter
{
    protected override void OnBegin()
    {
    }
    protected override void OnEnd()
    {
    }

    protected override void OnFrame()
    {
        if (SceneLoader.LoadedScene == SceneType.city)
        {
            Completed();
        }
    }
}
