/// <summary>
/// Panels and buttons that play an enter and a quit animation.
/// </summary>
public interface IAnimation
{
    void OnEnterAnimation();
    void OnQuitAnimation();
}
