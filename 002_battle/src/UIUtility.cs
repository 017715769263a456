using UnityEngine;

/// <summary>
/// Rich-text tags for Text contents and small GameObject helpers.
/// </summary>
public static class UIUtility
{
    /// <summary>
    /// Wraps text in a color tag from 0-255 channels: (206, 255, 252, "a") gives
    /// "&lt;color=#CEFFFC&gt;a&lt;/color&gt;".
    /// </summary>
    public static string EncodeColor(int r, int g, int b, string text)
    {
        return string.Format("<color=#{0:X2}{1:X2}{2:X2}>{3}</color>", r, g, b, text);
    }

    /// <summary>
    /// Same as the channel form; each 0-1 channel is scaled to 0-255 and rounded. Alpha is
    /// ignored.
    /// </summary>
    public static string EncodeColor(Color color, string text)
    {
        return EncodeColor(Mathf.RoundToInt(color.r * 255), Mathf.RoundToInt(color.g * 255), Mathf.RoundToInt(color.b * 255), text);
    }

    /// <summary>
    /// Color tag around a size tag: (146, 106, 48, 22, "a") gives
    /// "&lt;color=#926A30&gt;&lt;size=22&gt;a&lt;/size&gt;&lt;/color&gt;".
    /// </summary>
    public static string EncodeColorNSize(int r, int g, int b, int size, string text)
    {
        return EncodeColor(r, g, b, string.Format("<size={0}>{1}</size>", size, text));
    }

    /// <summary>
    /// Calls SetActive only when the state differs, so an unchanged object gets no
    /// OnEnable/OnDisable.
    /// </summary>
    public static void SetActive(GameObject go, bool active)
    {
        if (go.activeSelf != active)
        {
            go.SetActive(active);
        }
    }
}
