// Stand-in for Easy Movie Texture's MediaPlayerCtrl: nothing is decoded or drawn; the position runs with frames, OnReady fires the frame after Load and OnEnd at the end of a nominal length.
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
	private enum MEDIAPLAYER_STATE { NOT_READY, READY, END, PLAYING, PAUSED, STOPPED, ERROR }

	public delegate void VideoReady();
	public delegate void VideoEnd();

	/// <summary>Length of every movie in ms; no movie data is read.</summary>
	public const int NominalDurationMs = 30000;

	public string m_strFileName;
	public bool m_bLoop;
	public VideoReady OnReady;
	public VideoEnd OnEnd;

	private MEDIAPLAYER_STATE _state = MEDIAPLAYER_STATE.NOT_READY;
	private bool _readyPending;
	private float _positionMs;

	public int GetDuration() { return _state == MEDIAPLAYER_STATE.NOT_READY ? 0 : NominalDurationMs; }
	public int GetSeekPosition() { return (int)_positionMs; }

	public void Load(string strFileName)
	{
		m_strFileName = strFileName;
		_state = MEDIAPLAYER_STATE.NOT_READY;
		_positionMs = 0;
		_readyPending = true;
	}

	public void Play() { _readyPending = false; _state = MEDIAPLAYER_STATE.PLAYING; }
	public void Pause() { if (_state == MEDIAPLAYER_STATE.PLAYING) _state = MEDIAPLAYER_STATE.PAUSED; }
	public void Stop() { _state = MEDIAPLAYER_STATE.STOPPED; _positionMs = 0; }
	public void SeekTo(int iSeek) { _positionMs = Mathf.Clamp(iSeek, 0, NominalDurationMs); }

	private void Update()
	{
		if (_readyPending)
		{
			_readyPending = false;
			_state = MEDIAPLAYER_STATE.READY;
			if (OnReady != null) OnReady();
			return;
		}
		if (_state != MEDIAPLAYER_STATE.PLAYING) return;
		_positionMs += Time.deltaTime * 1000f;
		if (_positionMs < NominalDurationMs) return;
		_positionMs = NominalDurationMs;
		_state = MEDIAPLAYER_STATE.END;
		if (OnEnd != null) OnEnd();
		if (m_bLoop && _state == MEDIAPLAYER_STATE.END) { _positionMs = 0; _state = MEDIAPLAYER_STATE.PLAYING; }
	}
}
