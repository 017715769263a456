/*
 * Plays background music through one persistent AudioSource, and the static Stop, Follow, Switch
 * and Volume members do nothing until Initialize has created the instance. Switch clears the
 * queued follow list and installs a BgmProcedurePlay for the given track, while Follow appends
 * tracks without interrupting the current one. The running procedure is ticked from Update and
 * reads FollowList and AudioSrc back from this manager. SwitchProcedure ends any old procedure
 * before it starts the new one.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(AudioSource))]
public class BgmManager : MonoBehaviour
{
    private static BgmManager mInstance;

    private AudioSource mAudioSrc;
    private List<BackgroundMusic> mFollowList = new List<BackgroundMusic>();
    private BgmProcedure mCurrentProcedure;

    public AudioSource AudioSrc { get { return mAudioSrc; } }
    public List<BackgroundMusic> FollowList { get { return mFollowList; } }

    /// <summary>
    /// Writes straight to the source, so calls made before Initialize or after the manager is
    /// destroyed are dropped.
    /// </summary>
    public static float Volume { set { if (null != mInstance && null != mInstance.mAudioSrc) mInstance.mAudioSrc.volume = value; } }

    void Awake()
    {
        mInstance = this;

        UnityEngine.Object.DontDestroyOnLoad(this.gameObject);

        mAudioSrc = GetComponent<AudioSource>();
        GameSave.SeSetting option = GamePrefs.GetSeSetting();
        mAudioSrc.volume = option.BgmVolume;
        mAudioSrc.playOnAwake = false;
        // Looping stays off because the procedure detects the end of a clip through isPlaying,
        // then advances the queue or restarts the track; a looping source would keep isPlaying
        // true.
        mAudioSrc.loop = false;
    }

    void OnDestroy()
    {
        SwitchProcedure(null);

        mInstance = null;
    }

    void Update()
    {
        if (mCurrentProcedure != null) mCurrentProcedure.Update();
    }

    void StopBgm(bool clearAll = true)
    {
        mAudioSrc.Stop();
        if (clearAll) 
        {
            mFollowList.Clear();
            mAudioSrc.clip = null;
        }
    }

    void PlayBgm(BackgroundMusic bgm)
    {
        if (bgm == null) return;
        if (null == bgm.audio_clip)
        {
            Debugger.Log("背景音乐AudioClip为null");
            return;
        }
         SwitchProcedure(new BgmProcedurePlay(this, bgm));
    }

    void AddBgm(BackgroundMusic bgm)
    {
        if (bgm == null) return;
        if (null == bgm.audio_clip)
        {
            Debugger.Log("背景音乐AudioClip为null");
            return;
        }
        mFollowList.Add(bgm);
    }   

    void SwitchProcedure(BgmProcedure procedure)
    {
        if (mCurrentProcedure != null) mCurrentProcedure.End();
        mCurrentProcedure = procedure;
        if (mCurrentProcedure != null) mCurrentProcedure.Start();
    }

    public static void Initialize()
    {
        // Adding the component through the GameObject constructor also adds the required
        // AudioSource and runs Awake, which sets mInstance.
        if (null == mInstance) new GameObject("BgmManager", typeof(BgmManager)); 
    }

    public static void Stop(bool clearAll = true)
    {
        if (null != mInstance) mInstance.StopBgm(clearAll);
    }

    public static void Follow(BackgroundMusic bgm)
    {
        if (null != mInstance) mInstance.AddBgm(bgm);
    }

    public static void Switch(BackgroundMusic bgm)
    {
        if (null != mInstance)
        {
            // The list is cleared before playing so tracks queued for the previous music do not
            // follow the new one.
            mInstance.mFollowList.Clear();
            mInstance.PlayBgm(bgm);
        }
    }  
}
