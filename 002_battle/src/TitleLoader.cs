/*
 * Scene loader for the title: on Start it loads the TitleScene prefab, instantiates it as the
 * scene container, and resets its scale and position so the root sits at the origin at unit scale.
 */
using UnityEngine;
public class TitleLoader : SceneLoader {
	private void Start() {
		BuildScene();
	}
	#region 构建场景
	private void BuildScene() {
		var prefab = ResourceManager.Load("Prefab/Title", "TitleScene");
		mSceneContainer = (Instantiate(prefab) as GameObject);
		mSceneContainer.transform.localScale = Vector3.one;
		mSceneContainer.transform.localPosition = Vector3.zero;
	}
	#endregion
}
