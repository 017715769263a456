/*
 * Serializable inspector settings for a background music clip, with a loop flag and a loop
 * interval in seconds.
 */
using UnityEngine;

[System.Serializable]
public class BackgroundMusic {
    [Tooltip("是否循环播放")]
    public bool is_loop;
    [Tooltip("循环播放间隔秒数")]
    public int loop_second_interval;
    [Tooltip("音效资源")]
    public AudioClip audio_clip;
}
