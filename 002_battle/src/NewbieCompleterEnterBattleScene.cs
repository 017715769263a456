/*
 * Polls every frame and finishes the step once the battle scene is the loaded scene.
 */
using UnityEngine;

public class NewbieCompleterEnterBattleScene : NewbieCompleter
{
    protected override void OnBegin()
    {
    }
    protected override void OnEnd()
    {
    }

    protected override void OnFrame()
    {
        if (SceneLoader.LoadedScene == SceneType.battle)
        {
            Completed();
        }
    }
}
