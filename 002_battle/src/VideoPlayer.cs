/*
 * Wraps a MediaPlayerCtrl so callers can load, play, pause, seek, change speed and volume, and
 * unload video through one component. The resize, ready, end, error and first-frame callbacks are
 * read and written directly on the controller. Every frame, Update takes the controller's seek
 * position, finds the subtitle entry whose range holds it, and writes that entry's text, or null,
 * into the optional Text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class VideoPlayer : MonoBehaviour {

	[SerializeField]
	MediaPlayerCtrl m_PlayerCtrl;
	[SerializeField]
	Text m_SubRipText;
	[SerializeField]
	Button m_SkipBtn;

	public Button skipBtn { get { return m_SkipBtn; } }

	[Serializable]
	public class SubRip
	{
		[SerializeField]
		int m_StartMilliseconds;
		[SerializeField]
		int m_EndMilliseconds;
		[SerializeField]
		string m_Text;

		public int startMilliseconds {
			get { return m_StartMilliseconds; }
			set { m_StartMilliseconds = value; }
		}

		public int endMilliseconds {
			get { return m_EndMilliseconds; }
			set { m_EndMilliseconds = value; }
		}

		public string text {
			get { return m_Text; }
			set { m_Text = value; }
		}
	}
	[SerializeField]
	List<SubRip> m_SubRips = new List<SubRip>();
	/// <summary>
	/// Returns the live list, so cues added or edited here show up on the next frame, and list
	/// order decides which cue wins when ranges overlap.
	/// </summary>
	public List<SubRip> subRips { get { return m_SubRips; } }

	/// <summary>
	/// These accessors read and write the controller's own field, so assigning here replaces the
	/// handler it held.
	/// </summary>
	public MediaPlayerCtrl.VideoResize onResize
	{
		get { return m_PlayerCtrl.OnResize; }
		set { m_PlayerCtrl.OnResize = value; }
	}

	public MediaPlayerCtrl.VideoReady onReady
	{
		get { return m_PlayerCtrl.OnReady; }
		set { m_PlayerCtrl.OnReady = value; }
	}

	public MediaPlayerCtrl.VideoEnd onEnd
	{
		get { return m_PlayerCtrl.OnEnd; }
		set { m_PlayerCtrl.OnEnd = value; }
	}

	public MediaPlayerCtrl.VideoError onVideoError
	{
		get { return m_PlayerCtrl.OnVideoError;	}
		set { m_PlayerCtrl.OnVideoError = value; }
	}

	public MediaPlayerCtrl.VideoFirstFrameReady onVideoFirstFrameReady
	{
		get { return m_PlayerCtrl.OnVideoFirstFrameReady; }
		set { m_PlayerCtrl.OnVideoFirstFrameReady = value; }
	}

	private int m_LastWidth;
	private int m_LastHeight;
	private float m_Ratio;
	private Vector3 m_LocalScale;

	private void Update()
	{
		ShowSubRip();
	}
	private void Start()
	{
	}

	public void Unload() { m_PlayerCtrl.UnLoad(); }
	public void Load(string fileName) { m_PlayerCtrl.Load(fileName); }
	/// <summary>
	/// Unloads first and then invokes the controller's end callback directly, so listeners get the
	/// end signal without waiting for playback to finish.
	/// </summary>
	public void End()
	{
		m_PlayerCtrl.UnLoad();
		m_PlayerCtrl.OnEnd();
	}
	public void Stop() { m_PlayerCtrl.Stop(); }
	public void Pause() { m_PlayerCtrl.Pause(); }
	public void Play() { m_PlayerCtrl.Play(); }
	public void Seek(int position) { m_PlayerCtrl.SeekTo(position); }
	public void SetSpeed(float speed) { m_PlayerCtrl.SetSpeed(speed); }
	public void SetVolume(float speed) { m_PlayerCtrl.SetVolume(speed); }

	void Resize()
	{
		if (Screen.width != m_LastWidth || Screen.height != m_LastHeight)
		{
			m_LastWidth = Screen.width;
			m_LastHeight = Screen.height;
			m_Ratio = (float)m_LastHeight / m_LastWidth;

			m_LocalScale.x = m_LocalScale.y = 20.0f / m_Ratio;
			m_LocalScale.z = 1.0f;
			m_PlayerCtrl.transform.localScale = m_LocalScale;

			m_PlayerCtrl.Resize();
		}
	}

	/// <summary>
	/// Scans in list order and returns the first cue whose inclusive range holds the position. With
	/// a cue spanning 1000–2000, positions 1000, 1500 and 2000 match but 2001 does not. A gap or an
	/// empty list returns null.
	/// </summary>
	SubRip GetCurrentSubRip()
	{
		int position = m_PlayerCtrl.GetSeekPosition();

		for (int i = 0; i < m_SubRips.Count; ++i)
		{
			SubRip current = m_SubRips[i];
			if (position >= current.startMilliseconds && position <= current.endMilliseconds)
			{
				return current;
			}
		}

		return null;
	}

	void ShowSubRip()
	{
		if (null != m_SubRipText)
		{
			SubRip current = GetCurrentSubRip();
			// Null clears the label between cues.
			m_SubRipText.text = (null == current) ? null : current.text;
		}
	}
}
