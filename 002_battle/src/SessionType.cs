/// <summary>
/// The two server sessions. Session.Update walks them while (int)type &lt; 2.
/// </summary>
public enum SessionType
{
    Common = 0,
    Chat = 1,
}
