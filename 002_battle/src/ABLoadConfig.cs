/*
 * Holds one base string array plus string arrays keyed by SceneType.
 */
using System.Collections.Generic;

public class ABLoadConfig
{
    public string[] base_ab;
    public Dictionary<SceneType, string[]> scene_ab;
}
