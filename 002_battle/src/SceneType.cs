/// <summary>
/// Scenes SceneLoader moves between. nil (the default) means none.
/// </summary>
public enum SceneType
{
    nil = 0,
    Logo,
    start,
    title,
    loading,
    city,
    battle,
}
