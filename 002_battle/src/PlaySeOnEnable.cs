/*
 * Plays the configured sound effect every time the object becomes enabled.
 */
using UnityEngine;

public class PlaySeOnEnable : MonoBehaviour
{
    public SoundEffect Se;

    void OnEnable()
    {
        SeManager.Play(Se);
    }
}
