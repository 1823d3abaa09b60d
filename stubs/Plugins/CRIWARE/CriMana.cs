// Stand-in for CRIWARE Sofdec/Mana (CriMana.Player, CriManaMovieController, CriManaMovieControllerForUI): nothing is decoded or drawn; a movie counts its frames at 30 fps and ends after a nominal length.
using UnityEngine;

namespace CriMana
{
	public class FrameInfo
	{
		public int frameNo;
		public int frameNoPerFile;
	}

	public class Player
	{
		public enum Status { Stop, Dechead, WaitPrep, Prep, Ready, Playing, PlayEnd, Error, StopProcessing }

		public const float FramesPerSecond = 30f;
		/// <summary>Frames in a movie (30 s at 30 fps); no movie data is read.</summary>
		public const int NominalMovieFrames = 900;

		private Status _status = Status.Stop;
		private FrameInfo _frameInfo;
		private float _frames;

		public string moviePath { get; private set; }
		public bool loop { get; set; }
		public Status status { get { return _status; } }
		/// <summary>Null until the movie starts playing.</summary>
		public FrameInfo frameInfo { get { return _frameInfo; } }

		public bool SetFile(object binder, string moviePath) { this.moviePath = moviePath; return true; }
		/// <summary>
		/// Prepare reaches Ready within the call, and only from Stop or PlayEnd. The real player
		/// moves through Dechead, WaitPrep and Prep over later frames before it is Ready.
		/// </summary>
		public void Prepare() { if (_status == Status.Stop || _status == Status.PlayEnd) _status = Status.Ready; }
		public void Start() { _status = Status.Playing; _frames = 0; _frameInfo = new FrameInfo(); }
		public void Stop() { _status = Status.Stop; }

		internal void Advance(float seconds)
		{
			if (_status != Status.Playing) return;
			_frames += seconds * FramesPerSecond;
			_frameInfo.frameNo = (int)_frames;
			if (loop)
			{
				_frameInfo.frameNoPerFile = (int)_frames % NominalMovieFrames;
			}
			else if (_frames >= NominalMovieFrames)
			{
				_frameInfo.frameNo = _frameInfo.frameNoPerFile = NominalMovieFrames - 1;
				_status = Status.PlayEnd;
			}
			else
			{
				_frameInfo.frameNoPerFile = (int)_frames;
			}
		}
	}
}

public class CriManaMovieController : MonoBehaviour
{
	public string moviePath;
	public bool loop;
	public bool playOnStart;

	private CriMana.Player _player;

	public CriMana.Player player
	{
		get
		{
			if (_player == null) _player = new CriMana.Player();
			return _player;
		}
	}

	public void Play() { player.loop = loop; player.Start(); }
	public void Stop() { player.Stop(); }

	protected virtual void Start()
	{
		if (!string.IsNullOrEmpty(moviePath) && player.moviePath == null) player.SetFile(null, moviePath);
		if (playOnStart) Play();
	}

	protected virtual void Update() { player.Advance(Time.unscaledDeltaTime); }

	protected virtual void OnDestroy() { player.Stop(); }
}

public class CriManaMovieControllerForUI : CriManaMovieController { }
