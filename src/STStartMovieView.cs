/*
 * Plays a video file through the MediaPlayerCtrl on the same GameObject. Start hooks the ready and
 * end events and then loads the configured file. The ready event starts playback, and the end
 * event starts the start-movie BGM. Play, Skip, Pause and Stop forward straight to the player.
 */
using UnityEngine;

public class STStartMovieView : MonoBehaviour {
	[SerializeField] private string _fileName;
	[SerializeField] private bool _isLoop;
	public int _seekValue = 0;

	private MediaPlayerCtrl _mediaPlayerCtrl = null;
	public  MediaPlayerCtrl mediaPlayerCtrl {
		get {
			// Caches the component on first use. Unity's null check also treats a destroyed
			// component as null, which causes a fresh lookup.
			if (_mediaPlayerCtrl == null) {
				_mediaPlayerCtrl = GetComponent<MediaPlayerCtrl>();
			}
			return _mediaPlayerCtrl;
		}
	}

	private bool _isInitialize;

	//Properties
	public float duration {
		get {
			return mediaPlayerCtrl.GetDuration();
		}
	}
	public float currentPos {
		get {
			return mediaPlayerCtrl.GetSeekPosition();
		}
	}

	/* * * * * * * * * * * * * * * * * * * * * * * * * * * * *
	 * for MonoBehaviour evet
	 * * * * * * * * * * * * * * * * * * * * * * * * * * * * */
	// Use this for initialization
	private void Start () {
		mediaPlayerCtrl.OnReady += OnReady;
		mediaPlayerCtrl.OnEnd += OnEnd;
		Initialize();
	}

	//Called when destroyed.
	private void OnDestroy() {
		_mediaPlayerCtrl.OnReady = null;
		_mediaPlayerCtrl.OnEnd = null;
		_mediaPlayerCtrl = null;
	}


	//Ready状態になった時に呼ばれます。
	private void OnReady() {
		Play();
	}

	//再生が終了した時に呼ばれます。
	private void OnEnd() {
		STMusicPlayer.Instance.PlayBgm(ResourceNameConstants.STARTMOVIE);
	}

	/* * * * * * * * * * * * * * * * * * * * * * * * * * * * *
	 * Private Methods.
	 * * * * * * * * * * * * * * * * * * * * * * * * * * * * */

	//Initialize
	private void Initialize() {
		if (_isInitialize) {
			return;
		}
		// The flag is set before loading, so a repeated call never loads the file twice.
		_isInitialize = true;

		mediaPlayerCtrl.m_strFileName = _fileName;
		mediaPlayerCtrl.m_bLoop = _isLoop;
		mediaPlayerCtrl.Load(_fileName);
	}

	/* * * * * * * * * * * * * * * * * * * * * * * * * * * * *
	 * Public Methods.
	 * * * * * * * * * * * * * * * * * * * * * * * * * * * * */

	//Play.
	public void Play() {
		mediaPlayerCtrl.Play();
	}

	public void Skip() {
		// Jumps to the inspector-set _seekValue, which is 0 by default.
		mediaPlayerCtrl.SeekTo(_seekValue);
	}

	//Pause.
	public void Pause() {
		mediaPlayerCtrl.Pause();
	}

	//Stop.
	public void Stop() {
		mediaPlayerCtrl.Stop();
	}

}
