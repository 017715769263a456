/*
 * Builds the battle scene on Start: it loads the BattleScene prefab from Prefab/Battle/Main,
 * instantiates it into mSceneContainer and resets its scale and position.
 */
using UnityEngine;
using UnityEngine.UI;
public class BattleLoader : SceneLoader
{
    void Start()
    {
        BuildScene();
    }

    private void BuildScene()
    {
        Object battleSceneObj = ResourceManager.Load("Prefab/Battle/Main", "BattleScene");

        mSceneContainer = GameObject.Instantiate(battleSceneObj) as GameObject;
        mSceneContainer.transform.localScale = Vector3.one;
        mSceneContainer.transform.localPosition = Vector3.zero;
    }

}
