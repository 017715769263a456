/*
 * Keeps this component's GameObject alive across scene loads.
 */
using UnityEngine;

public class DontDestroyOnLoaded : MonoBehaviour {

	void Awake ()
    {
		DontDestroyOnLoad (gameObject);
	}

}
