/*
 * Plays one-shot sound clips through a single AudioSource kept on a persistent object. Initialize
 * creates that object once, and its Awake registers the static instance, loads the saved effect
 * volume and disables looping and play-on-awake. Static Play calls route to the instance, which
 * uses a coroutine when a delay is asked for. When no instance is alive, the calls do nothing.
 */
using UnityEngine;
using System.Collections;
using static GameSave;

[RequireComponent(typeof(AudioSource))]
public class SeManager : MonoBehaviour
{
    private static SeManager mInstance;
    private AudioSource mAudioSrc;

    // 音效数值使用时会用到的成员
    // 音量
    public static float Volume
    {
        set
        {
            if (null != mInstance && null != mInstance.mAudioSrc)
            {
                mInstance.mAudioSrc.volume = value;
            }
        }
    }

    void Awake()
    {
        mInstance = this;
        DontDestroyOnLoad(gameObject);

        mAudioSrc = GetComponent<AudioSource>();

        // 音量设置
        SeSetting seSetting = GamePrefs.GetSeSetting();
        mAudioSrc.volume = seSetting.EffectVolume;
        
        mAudioSrc.playOnAwake = false;
        mAudioSrc.loop = false;
    }

    void OnDestroy()
    {
        // Clearing the instance makes later static calls skip playback and lets Initialize create
        // a new one.
        mInstance = null;
    }

    private void PlaySe(float delay, AudioClip clip)
    {
        if (null == clip)
        {
            return;
        }
        if (null == mAudioSrc)
        {
            Debugger.LogWarning("AudioSource组件不存在");
            return;
        }

        // Positive delays wait in a coroutine, while zero or negative plays now; PlayOneShot lets
        // clips overlap on the one source.
        if (delay > 0)
        {
            StartCoroutine(DelayPlay(delay, clip));
        }
        else
        {
            mAudioSrc.PlayOneShot(clip);
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public static void Initialize()
    {
        if (null == mInstance)
        {
            // The new object's SeManager runs Awake at once, which sets mInstance.
            GameObject go = new GameObject("SeManager", typeof(SeManager));
        }
    }

    /// <summary>
    /// 播放音效，初始化一次后，关卡更换时不会重新创建音效播放组件，会自动销毁后重新推荐，以防播放空的音效
    /// </summary>
    public static void Play(SoundEffect se)
    {
        if (null == se)
        {
            return;
        }
        // The frame count times Const.FrameTime gives the delay in seconds used by WaitForSeconds.
        Play(se.delay_frame * Const.FrameTime, se.audio_clip);
    }

    /// <summary>
    /// 播放音效，初始化一次后，关卡更换时不会重新创建音效播放组件，会自动销毁后重新推荐，以防播放空的音效
    /// </summary>
    /// <param name="delay">播放延迟</param>
    /// <param name="clip">音效资源</param>
    public static void Play(float delay, AudioClip clip)
    {
        if (null == clip)
        {
            Debugger.Log("音效AudioClip为null");
            return;
        }
        if (null != mInstance)
        {
            mInstance.PlaySe(delay, clip);
        }
    }

    private IEnumerator DelayPlay(float delay, AudioClip clip)
    {
        yield return new WaitForSeconds(delay);
        mAudioSrc.PlayOneShot(clip);
    }
}
