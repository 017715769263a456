/// <summary>
/// A language's value is its index in the text tables' per-language arrays. Only 0 through 2 are
/// in use (chs to eng are offered, en is the fallback); nil, the unsaved marker, is outside them.
/// </summary>
public enum Language
{
    nil = -1,
    en = 0,
    chs = 1,
    eng = 2,
    cht,
    fr,
    de,
    ru,
    pt,
    es,
    id,
    ja,
    ko,
    th,
    vi,
}
