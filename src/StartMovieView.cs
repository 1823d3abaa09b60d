/*
 * Wraps the MediaPlayerCtrl on the same object to play the opening movie. On start it hooks the
 * ready and end events, loads _fileName once and plays as soon as the player reports ready. When
 * the movie ends, the start-movie music begins. Taps on its collider go to StartSceneManager, and
 * Skip seeks to _seekValue.
 */
using UnityEngine;

public class StartMovieView : MonoBehaviour 
{
	[SerializeField]
	private string _fileName;
	[SerializeField]
	private bool _isLoop;
	public int _seekValue;

	private MediaPlayerCtrl _mediaPlayerCtrl;
	private bool _isInitialize;

	public MediaPlayerCtrl mediaPlayerCtrl
	{
		get
		{
			// Fetched lazily, so callers that run before Start still get the component.
			if(_mediaPlayerCtrl == null)
			{
				_mediaPlayerCtrl = gameObject.GetComponent<MediaPlayerCtrl>();
			}
			return _mediaPlayerCtrl;
		}
	}

    public float duration
    {
        get
        {
          return mediaPlayerCtrl.GetDuration();
		}
    }
    public float currentPos
    {
        get
        {
            return mediaPlayerCtrl.GetSeekPosition();
        }
    }


	void Start()
	{
		mediaPlayerCtrl.OnReady += OnReady;
        mediaPlayerCtrl.OnEnd += OnEnd;
		Initialize();
	}

	void OnDestroy()
	{
		_mediaPlayerCtrl.OnReady = null;
		_mediaPlayerCtrl.OnEnd = null;
		_mediaPlayerCtrl = null;
	}

	private void OnReady()
	{
		Play();
	}

    private void OnEnd() {
        MusicPlayer.Instance.PlayBgm(ResourceNameConstants.STARTMOVIE);
    }

    private void Initialize()
	{
		// Loading happens once per view, whatever calls Initialize again.
		if(_isInitialize) return;
		
		_isInitialize = true;
		mediaPlayerCtrl.m_strFileName = _fileName;
        mediaPlayerCtrl.m_bLoop = _isLoop;
        mediaPlayerCtrl.Load(_fileName);
	}

    public void Play()
	{
		mediaPlayerCtrl.Play();
	}

    public void Skip()
    {
        mediaPlayerCtrl.SeekTo(_seekValue);
    }

	public void Pause()
	{
		mediaPlayerCtrl.Pause();
	}

	public void Stop()
	{
		mediaPlayerCtrl.Stop();
	}

	void OnMouseUpAsButton()
	{
		StartSceneManager.s_instanse.OnClickMovie();
	}
}
