// Stand-in for Unity's UnityEngine.SceneManagement.SceneManager. Scenes are not assets here: a load drops every
// object not kept by DontDestroyOnLoad (Runtime.UnloadScene) and then calls sceneLoader, the hook that creates
// the scene's root objects (Prefabs.LoadScene unless a test sets another). As in Unity the load is not
// immediate: it happens at the end of the current frame, so the scene's objects start on the next one; LoadSceneAsync's operation is done then.
using System;
using System.Collections;

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        /// <summary>Creates the root object of the named scene: Prefabs.LoadScene, or what a test sets.</summary>
        public static Action<string> sceneLoader = Prefabs.LoadScene;

        public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName); }

        public static AsyncOperation LoadSceneAsync(string sceneName) {
            AsyncOperation op = new AsyncOperation();
            GameObject go = new GameObject("SceneLoad " + sceneName);
            Object.DontDestroyOnLoad(go);
            SceneLoad load = go.AddComponent<SceneLoad>();
            load.StartCoroutine(load.Run(sceneName, op));
            return op;
        }

        sealed class SceneLoad : MonoBehaviour {
            internal IEnumerator Run(string sceneName, AsyncOperation op) {
                yield return new WaitForEndOfFrame();
                DestroyImmediate(gameObject);
                Runtime.UnloadScene();
                if (sceneLoader != null) sceneLoader(sceneName);
                op.Finish();
            }
        }
    }
}
