/*
 * Components exposing sound effect slots as public fields, four for UI buttons and one for UI
 * panels.
 */
using garravex;
using static Data;
using pb;
using common;

public class se_config_ui_button : UnityEngine.MonoBehaviour
{
    public SoundEffect se_ui_button_01;
    public SoundEffect se_ui_button_02;
    public SoundEffect se_ui_button_03;
    public SoundEffect se_ui_button_04;
}

public class se_config_ui_panel : UnityEngine.MonoBehaviour
{
    public SoundEffect se_ui_panel;
}
