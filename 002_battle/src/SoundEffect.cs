/*
 * A serializable pair of an audio clip and a delay counted in frames.
 */
using UnityEngine;
using static GameSave;
using System;

/// <summary>
/// 音效
/// </summary>
[Serializable]
public class SoundEffect
{
    [Tooltip("延迟播放帧数")]
    public int delay_frame;
    [Tooltip("音效资源")]
    public AudioClip audio_clip;
}
