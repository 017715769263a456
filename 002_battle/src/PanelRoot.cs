/*
 * Publishes its own transform as GameUI.PanelRoot when the object wakes.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PanelRoot : MonoBehaviour
{
    void Awake()
    {
        GameUI.PanelRoot = transform;
    }
}
