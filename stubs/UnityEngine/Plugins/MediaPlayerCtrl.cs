// Stand-in for the video player plug-in's MediaPlayerCtrl component: there is no video player, so a Load
// fails on the next frame with OnVideoError, as a device that cannot play the file would report it.
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour {
    public enum MEDIAPLAYER_ERROR { MEDIA_ERROR_UNKNOWN = 1, MEDIA_ERROR_UNSUPPORTED = -1010 }

    public delegate void VideoResize();
    public delegate void VideoReady();
    public delegate void VideoEnd();
    public delegate void VideoError(MEDIAPLAYER_ERROR errorCode, MEDIAPLAYER_ERROR errorCodeExtra);
    public delegate void VideoFirstFrameReady();

    public VideoResize OnResize;
    public VideoReady OnReady;
    public VideoEnd OnEnd;
    public VideoError OnVideoError;
    public VideoFirstFrameReady OnVideoFirstFrameReady;

    bool m_LoadFailed;

    public void Load(string strFileName) { m_LoadFailed = true; }
    public void UnLoad() { m_LoadFailed = false; }
    public void Play() { }
    public void Pause() { }
    public void Stop() { }
    public void SeekTo(int iSeek) { }
    public void SetSpeed(float fSpeed) { }
    public void SetVolume(float fVolume) { }
    public void Resize() { }
    public int GetSeekPosition() { return 0; }

    void Update() {
        if (!m_LoadFailed) return;
        m_LoadFailed = false;
        if (OnVideoError != null) OnVideoError(MEDIAPLAYER_ERROR.MEDIA_ERROR_UNKNOWN, MEDIAPLAYER_ERROR.MEDIA_ERROR_UNSUPPORTED);
    }
}
