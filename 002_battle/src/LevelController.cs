/// <summary>
/// Base level script: each frame runs the queued ThreadEvent dispatches, then Session.Update, then
/// the subclass's OnUpdate. Awake, Start and destruction are forwarded to abstract hooks.
/// </summary>
public abstract class LevelController : MonoBehaviourEx
{
    private void Awake()
    {
        OnAwake();
    }

    private void Start()
    {
        OnStart();
    }

    private void Update()
    {
        ThreadEvent.DispatchAll();

        Session.Update();

        OnUpdate();
    }

    protected override void OnDestroyed()
    {
        OnQuit();
    }

    protected abstract void OnAwake();

    protected abstract void OnStart();

    protected abstract void OnUpdate();

    protected abstract void OnQuit();
}
