/*
 * Plays the configured sound effect once when the object starts.
 */
using UnityEngine;

public class PlaySeOnStart : MonoBehaviour
{
    public SoundEffect Se;

    void Start()
    {
        SeManager.Play(Se);
    }
}
