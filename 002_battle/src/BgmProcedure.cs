/*
 * Procedures that drive the manager's AudioSource through the OnStart, OnEnd and OnUpdate hooks.
 * BgmProcedurePlay plays one track, and on each update after the clip has stopped it either takes
 * the next track from the manager's follow list or restarts its own track when that track is
 * marked to loop.
 */
using UnityEngine;

public abstract class BgmProcedure : Procedure
{
    protected BgmManager mManager;

    public BgmProcedure(BgmManager manager)
    {
        Debugger.Log("当前Bgm过程：" + this.GetType());

        mManager = manager;
    }
}

public class BgmProcedurePlay : BgmProcedure
{
    private BackgroundMusic mBgm;

    public BgmProcedurePlay(BgmManager manager, BackgroundMusic bgm)
        : base(manager)
    {
        mBgm = bgm;
    }

    protected override void OnStart()
    {
        mManager.AudioSrc.clip = mBgm.audio_clip;
        mManager.AudioSrc.Play();
    }

    protected override void OnEnd()
    {
        mManager.AudioSrc.Stop();
    }

    protected override void OnUpdate()
    {
        if (mManager.AudioSrc.isPlaying) return;

        if (mManager.FollowList.Count > 0)
        {
            BackgroundMusic bgm = mManager.FollowList[0];
            mManager.FollowList.RemoveAt(0);
            // Play it within this procedure so the rest of the queue is kept for later.
            mBgm = bgm;
            OnStart();
            return;
        }

        // With an empty queue and a looping track, the track restarts, delayed by
        // loop_second_interval seconds when that value is positive; a non-looping track just
        // leaves the source idle.
        if (mBgm.is_loop)
        {
            if (mBgm.loop_second_interval > 0)
            {
                mManager.AudioSrc.Stop();
                mManager.AudioSrc.PlayDelayed((float)mBgm.loop_second_interval);
            }
            else
            {
                mManager.AudioSrc.Play();
            }
        }
    }
}
