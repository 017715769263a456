/// <summary>
/// How the account signs in. nil (the default) means none saved yet.
/// </summary>
public enum LoginType
{
    nil = 0,
    guest,
    develop,
    fb,
    qq,
    wx,
}
