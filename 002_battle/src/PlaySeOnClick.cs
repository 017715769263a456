/*
 * Plays the configured sound effect each time the object receives a pointer click.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlaySeOnClick : MonoBehaviour, IPointerClickHandler
{
    public SoundEffect Se;

    public void OnPointerClick(PointerEventData eventData)
    {
        SeManager.Play(Se);
    }
}
