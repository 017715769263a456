/*
 * Builds the main city scene on Start: it loads the CityScene prefab from Prefab/City/Main,
 * instantiates it into mSceneContainer and resets its scale and position.
 */
using UnityEngine;
using UnityEngine.UI;
public class CityLoader : SceneLoader
{
    void Start()
    {
        BuildScene();
    }

    private void BuildScene()
    {
        Object cityObj = ResourceManager.Load("Prefab/City/Main", "CityScene");

        mSceneContainer = GameObject.Instantiate(cityObj) as GameObject;
        mSceneContainer.transform.localScale = Vector3.one;
        mSceneContainer.transform.localPosition = Vector3.zero;
    }

}
