/// <summary>
/// Ids of the global text table (lang_id fields); DbcManager.GetGlobalText reads them.
/// </summary>
public enum GLOBAL_TEXT
{
}
