// Stand-in for CRIWARE ADX2 (CriAtom, CriAtomSource, CriAtomExPlayer, CriAtomExVoicePool): nothing is heard; sources keep their state and play for a nominal cue length.
using System.Collections.Generic;
using UnityEngine;

public class CriAtom : MonoBehaviour { }

public class CriAtomExPlayer
{
	internal bool faderAttached, paused;
	internal int fadeInMs, fadeOutMs, voicePriority, samplingRate;
	internal long startTimeMs;
	internal float fadeLeftMs;

	public void ResetParameters() { faderAttached = false; fadeInMs = fadeOutMs = 0; voicePriority = 0; samplingRate = 0; startTimeMs = 0; fadeLeftMs = 0; }
	public void AttachFader() { faderAttached = true; }
	public void SetFadeInTime(int ms) { fadeInMs = ms; }
	public void SetFadeOutTime(int ms) { fadeOutMs = ms; }
	public void SetVoicePriority(int priority) { voicePriority = priority; }
	public void SetSamplingRate(int rate) { samplingRate = rate; }
	public void SetStartTime(long ms) { startTimeMs = ms; }
	public bool IsFading() { return fadeLeftMs > 0; }
}

public class CriAtomSource : MonoBehaviour
{
	public enum Status { Stop, Prep, Playing, PlayEnd, Error, Removed }

	/// <summary>How long a cue that does not loop plays before its status turns PlayEnd (no cue data is read).</summary>
	public const long NominalCueLengthMs = 3000;
	internal static readonly List<CriAtomSource> live = new List<CriAtomSource>();

	public string cueSheet = "";
	public string cueName = "";
	public float volume = 1f;
	public bool loop;
	public bool use3dPositioning = true;
	public bool androidUseLowLatencyVoicePool;

	private readonly CriAtomExPlayer _player = new CriAtomExPlayer();
	private Status _status = Status.Stop;
	private double _time, _playedMs;

	public CriAtomExPlayer player { get { return _player; } }
	public Status status { get { return _status; } }
	/// <summary>Playback position in ms: the start time plus the time played (not while paused).</summary>
	public long time { get { return _status == Status.Stop ? 0 : (long)_time; } }
	public int startTime { get { return (int)_player.startTimeMs; } set { _player.startTimeMs = value; } }

	public void Play() { Begin(); }
	public void Play(string cueName) { this.cueName = cueName; Begin(); }
	public void Play(int cueId) { Begin(); }

	public void Stop()
	{
		if (_status == Status.Playing && _player.faderAttached) _player.fadeLeftMs = _player.fadeOutMs;
		if (_status != Status.Removed) _status = Status.Stop;
	}

	public void Pause(bool sw) { _player.paused = sw; }
	public bool IsPaused() { return _player.paused; }

	private void Begin()
	{
		_status = Status.Playing;
		_time = _player.startTimeMs;
		_playedMs = 0;
		_player.fadeLeftMs = 0;
	}

	private void Awake() { live.Add(this); }

	private void Update()
	{
		double ms = Time.unscaledDeltaTime * 1000.0;
		if (_player.fadeLeftMs > 0) _player.fadeLeftMs -= (float)ms;
		if (_status != Status.Playing || _player.paused) return;
		_time += ms;
		_playedMs += ms;
		if (!loop && _playedMs >= NominalCueLengthMs) _status = Status.PlayEnd;
	}

	private void OnDestroy() { _status = Status.Removed; live.Remove(this); }
}

public static class CriAtomExVoicePool
{
	public enum VoicePoolId { StandardMemory, StandardStreaming, HcaMxMemory, HcaMxStreaming }

	public struct UsedVoicesInfo
	{
		public int numUsedVoices;
		public int numPoolVoices;
	}

	/// <summary>The standard pool counts the sources now playing, out of a nominal 16; the HCA-MX pools are empty.</summary>
	public static UsedVoicesInfo GetNumUsedVoices(VoicePoolId voicePoolId)
	{
		UsedVoicesInfo info = new UsedVoicesInfo();
		if (voicePoolId != VoicePoolId.StandardMemory) return info;
		info.numPoolVoices = 16;
		foreach (CriAtomSource s in CriAtomSource.live) if (s.status == CriAtomSource.Status.Playing) info.numUsedVoices++;
		return info;
	}
}
