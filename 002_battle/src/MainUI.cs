/*
 * Binds the canvas to GameUI's camera before OnStart runs; an orthographic camera gets plane
 * distance 0 and any other camera gets 100.
 */
using UnityEngine;

public abstract class MainUI : MonoBehaviourEx
{
    public Canvas Canvas;

    private void Start()
    {
        Canvas.worldCamera = GameUI.Camera;
        Canvas.planeDistance = (GameUI.Camera.orthographic) ? 0 : 100;
        OnStart();
    }

    protected abstract void OnStart();
}
