/*
 * Chooses the background music and remembers the last requested cue, so a repeated request for the
 * same cue does not restart playback. PlayBgmBySceneName resolves a cue from the scene name when
 * no cue is given. ForcePlayBGM always restarts the given cue. ForcePlayMusic stops the BGM, plays
 * a music sample from the music master instead and clears the remembered cue. All playback goes
 * through the STMusicPlayer singleton.
 */
using UnityEngine;

public class STSoundController : MonoBehaviour
{
	string _currentBgmCueName;

	public string currentBgmCueName
	{ 
		get { return _currentBgmCueName; }
	}

	/**
	 * function PlayBgmBySceneName
	 * シーン情報からBGMを変更する
	 * @param string sceneName
	 * @param string cueName == "" - Cue名。指定されたらsceneNameは無視
	 * @return void
	 */
	public void PlayBgmBySceneName(string sceneName, string cueName = "")
	{
		if (cueName == string.Empty)
		{
			cueName = GetCueNameBySceneName(sceneName);
		}
		// When the scene has no cue, the BGM is stopped and the remembered cue is set to the empty
		// name, so a later scene with music starts it again.
		if (cueName == string.Empty)
		{
			STMusicPlayer.Instance.StopBgm();
			_currentBgmCueName = cueName;
			return;
		}
		// When the cue matches the last one, playback continues uninterrupted. Example: Home and
		// Shop both resolve to STARTMOVIE, so moving between them keeps the music running.
		if (_currentBgmCueName == cueName)
		{
			return;
		}

		_currentBgmCueName = cueName;
		STMusicPlayer.Instance.StopMusicSample();
		STMusicPlayer.Instance.StopBgm();
		STMusicPlayer.Instance.PlayBgm(cueName);
	}

	/**
	 * function ForcePlayBGM
	 * BGMを強制再生する
	 * @param string cueName == "" - Cue名。指定がない場合は何もしない
	 * @return void 
	 */
	public void ForcePlayBGM(string cueName = "")
	{
		if (cueName == string.Empty)
		{
			return;
		}
		// Unlike PlayBgmBySceneName, this method has no same-cue check, so the cue restarts even
		// when it is already playing.
		_currentBgmCueName = cueName;

		// 再生中の曲を止める
		STMusicPlayer.Instance.StopMusicSample();

		STMusicPlayer.Instance.StopBgm();
		STMusicPlayer.Instance.PlayBgm(cueName);
	}

	/**
	 * function ForcePlayMusic
	 * 楽曲を強制再生する
	 * @param int musicId == -1 - Music Id。指定がない場合は何もしない
	 * @return void 
	 */
	public void ForcePlayMusic(int musicId = -1)
	{
		if (musicId < 0)
		{
			return;
		}

		STMusic musicMaster = STModelManager<STMusicMaster>.instance.FindMusicById(musicId);
		if (musicMaster == null)
		{
			return;
		}

		// Skipped when the player reports this file as the current music, so the sample is not
		// restarted.
		if (STMusicPlayer.Instance.GetCurrentMusicName() == musicMaster.filename)
		{
			return;
		}

		// 再生中のBGMは止める
		STMusicPlayer.Instance.StopMusicSample();
		STMusicPlayer.Instance.StopBgm();
		// Clearing the remembered cue makes the next PlayBgmBySceneName start the BGM again, even
		// for the cue that was playing before.
		_currentBgmCueName = string.Empty;

		// previewStart is multiplied by 1000 and then truncated to a long; for example, 12.5
		// becomes 12500.
		float previewStart = musicMaster.previewStart * 1000.0f;
		STMusicPlayer.Instance.PlayMusicSample(musicMaster.filename, 30.0f, (long)previewStart);
	}

	private string GetCueNameBySceneName(string sceneName)
	{
		// Every listed scene maps to STARTMOVIE except the result scene, which maps to RESULTBGM.
		// Any other name yields an empty cue, and the caller then stops the BGM.
		string cueName =

			sceneName == STSceneNameConstants.STHOME_SCENE ?
				ResourceNameConstants.STARTMOVIE :
				sceneName == STSceneNameConstants.STCHARACER_SCENE ?
				ResourceNameConstants.STARTMOVIE :
				sceneName == STSceneNameConstants.STCHARACTER_SELECT_SCENE ?
				ResourceNameConstants.STARTMOVIE :
				sceneName == STSceneNameConstants.STSHOP_SCENE ?
				ResourceNameConstants.STARTMOVIE :
				sceneName == STSceneNameConstants.STFRIEND_SCENE ?
				ResourceNameConstants.STARTMOVIE :
				sceneName == STSceneNameConstants.STOPTION_SCENE ?
				ResourceNameConstants.STARTMOVIE :
				sceneName == STSceneNameConstants.STPROFILE_SCENE ?
				ResourceNameConstants.STARTMOVIE :
				sceneName == STSceneNameConstants.STMISSION_SCENE ?
				ResourceNameConstants.STARTMOVIE :
				sceneName == STSceneNameConstants.STMAIL_SCENE ?
				ResourceNameConstants.STARTMOVIE :
				sceneName == STSceneNameConstants.STNEWS_SCENE ?
				ResourceNameConstants.STARTMOVIE :
				sceneName == STSceneNameConstants.STRESULT_SCENE ?
				ResourceNameConstants.RESULTBGM :
				sceneName == STSceneNameConstants.STBACKUP_SCENE ?
				ResourceNameConstants.STARTMOVIE :
				sceneName == STSceneNameConstants.STCONTACT_SCENE ?
				ResourceNameConstants.STARTMOVIE :
				sceneName == STSceneNameConstants.STNETWORK_CONNECTION_SCENE ?
				ResourceNameConstants.STARTMOVIE :
				sceneName == STSceneNameConstants.STFIRST_LOGIN_SCENE ?
				ResourceNameConstants.STARTMOVIE :
				sceneName == STSceneNameConstants.STCLAP_SELECTION_SCENE ?
				ResourceNameConstants.STARTMOVIE :
				sceneName == STSceneNameConstants.STNOTES_SKIN_SCENE ?
				ResourceNameConstants.STARTMOVIE :
				sceneName == STSceneNameConstants.STEVENT_SCENE ?
				ResourceNameConstants.STARTMOVIE :
				sceneName == STSceneNameConstants.STEVENT_REWARD_SCENE ?
				ResourceNameConstants.STARTMOVIE :
				sceneName == STSceneNameConstants.STEVENT_RANKING_SCENE ?
				ResourceNameConstants.STARTMOVIE :
				string.Empty;

		return cueName;
	}
}
