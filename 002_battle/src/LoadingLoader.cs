/*
 * Builds the loading scene on Start: it loads the LoadingScene prefab from Prefab/Loading,
 * instantiates it into mSceneContainer and resets its scale and position.
 */
using UnityEngine;
using static Data;
using pb;
public class LoadingLoader : SceneLoader
{
    void Start()
    {
        BuildScene();
    }

    private void BuildScene()
    {
        Object loadingObj = ResourceManager.Load("Prefab/Loading", "LoadingScene");

        mSceneContainer = GameObject.Instantiate(loadingObj) as GameObject;
        mSceneContainer.transform.localScale = Vector3.one;
        mSceneContainer.transform.localPosition = Vector3.zero;
    }
}
