/*
 * Switches the background music to the configured track when the object starts.
 */
using UnityEngine;

public class PlayBgmOnStart : MonoBehaviour
{
    public BackgroundMusic Bgm;

    void Start()
    {
        BgmManager.Switch(Bgm);
    }
}
