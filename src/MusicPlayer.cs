/*
 * Keeps one persistent audio object that owns every CRI Atom source. These are a looping BGM
 * source, one shared sound-effect source, a music source, a preview source and a growable pool of
 * clap sources. Awake keeps only the Instance copy and runs init once, which builds the sources
 * and applies stored volumes. Plain claps take any stopped pool source, while held claps stay
 * bound to a caller key until StopClapHold. Song previews loop a fixed excerpt in a coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MusicPlayer : MonoBehaviour
{
	private static MusicPlayer _instance = null;
	/// <summary>
	/// Resolves lazily: first an existing MusicPlayer in the scene, otherwise one created from the
	/// prefab under Resources.
	/// </summary>
	public static MusicPlayer Instance {
		get { 
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(MusicPlayer)) as MusicPlayer;
				if (_instance == null) {
					GameObject obj = Instantiate (Resources.Load ("Prefabs/Utility/CRIMusicInstances")) as GameObject;
					_instance = obj.GetComponent <MusicPlayer> ();
				}
			}
			return _instance;
		}
	}

    // -------------------------------------------------------------

    CriAtomSource _bgmAtomSource;
	/// <summary>
	/// One source serves all sound effects, so a volume passed to PlaySe stays in effect for later
	/// effects until SetSESound changes it.
	/// </summary>
	CriAtomSource  _seAtomSources;
	CriAtomSource _musicAtomSource;

	/// <summary>
	/// Starts with _clapAtomSourcesLength sources and grows whenever every source is busy.
	/// </summary>
	List<CriAtomSource>  _clapSeAtomSource;

	// ボタン長押し用に使用中のクラップ音を登録する
	Dictionary<string, CriAtomSource> _useClapList;

	// お試し楽曲再生用
	CriAtomSource _musicSampleAtomSource;
	/// <summary>
	/// Cue currently previewed; PlayMusicSample compares against it to tell a new song from a
	/// repeated request.
	/// </summary>
	string _playingName;
	bool _isSamplePlaying		= false;
	/// <summary>
	/// Handle of the preview loop, kept so StopMusicSample can end it.
	/// </summary>
	Coroutine coroutine;

	private readonly int _clapAtomSourcesLength = 20;

	bool isInit = false;

	public bool IsPlayMusic{
		get { return _musicAtomSource.status == CriAtomSource.Status.Playing;}
	}

	public float MusicTime {
		// The source reports milliseconds, so 2500 becomes 2.5 seconds.
		get { return _musicAtomSource.time / 1000f; }
	}

	void Awake(){
		// A second copy destroys itself, so only one player survives scene loads and owns the
		// sources.
		if (this != Instance) {
			Destroy(gameObject);
			return;
		}
	
		DontDestroyOnLoad(this.gameObject);

		_instance.init();

	}

	CriAtomSource  AddCriAtomSource(string cueName){
		CriAtomSource atomSource = this.gameObject.AddComponent<CriAtomSource>();
		atomSource.cueSheet = cueName;
		atomSource.use3dPositioning = false;
		return atomSource;
	}

	CriAtomSource  AddCriAtomSource(string cueName, int fadeInMs, int fadeOutMs){
		CriAtomSource atomSource = this.gameObject.AddComponent<CriAtomSource>();
		atomSource.player.ResetParameters();
		atomSource.cueSheet = cueName;
		atomSource.use3dPositioning = false;
		// The attached fader applies the given fade-in and fade-out times, in milliseconds; the
		// overload above attaches none.
		atomSource.player.AttachFader ();
		atomSource.player.SetFadeInTime(fadeInMs);
		atomSource.player.SetFadeOutTime(fadeOutMs);
		return atomSource;
	}

	public void init(){
		if (isInit) {
			// 初期化済みなら以下の処理は行わないで抜ける
			return;
		}

		// BGM定義
		_bgmAtomSource = AddCriAtomSource(ResourceNameConstants.CUENAME_BGM, 1000, 1000);
		_bgmAtomSource.loop = true;
		_bgmAtomSource.player.SetVoicePriority(255);

		// 効果音定義
		_seAtomSources = AddCriAtomSource(ResourceNameConstants.CUENAME_SE);

		// 楽曲再生用定義
		_musicAtomSource = AddCriAtomSource(ResourceNameConstants.CUENAME_MUSIC);
		_musicAtomSource.player.SetVoicePriority(255);
		_musicAtomSource.androidUseLowLatencyVoicePool = true;

		this._musicAtomSource.player.SetSamplingRate(44100);

		// 楽曲再生用定義
		_musicSampleAtomSource = AddCriAtomSource(ResourceNameConstants.CUENAME_MUSIC, 1000, 1000);
		_musicSampleAtomSource.player.SetVoicePriority(255);

		// クラップ専用AtomSources
		_clapSeAtomSource = new List<CriAtomSource>();
		_useClapList = new Dictionary<string, CriAtomSource>();
		// Pre-creates the clap pool with no fade-in and a 200 ms fade-out; more sources are added
		// later on demand.
		for(int i = 0; i < _clapAtomSourcesLength; i++){
			CriAtomSource temp = AddCriAtomSource(ResourceNameConstants.CUENAME_CLAP, 0, 200);
			temp.androidUseLowLatencyVoicePool = true;
			temp.player.SetSamplingRate(44100);
			_clapSeAtomSource.Add(temp);
		}

		// Volumes are applied only after every source above exists, because these setters write
		// straight to them.
		SetBGMSound(DataManager.BGMVolume);
		SetSESound(DataManager.SEVolume);
		SetClapSound(DataManager.ClapSoundVolume);

		isInit = true;
	}
		
	// ランクに合わせたクラップSE生成
	public static string GetRankSe( string rank ){

		string cueName = string.Empty;

		// Unknown ranks, null included, match no case and return string.Empty; an empty rank
		// counts as D.
		switch (rank) {

		case "S": 			cueName = ResourceNameConstants.RANKS;
			break;

		case "A": 			cueName = ResourceNameConstants.RANKA;
			break;

		case "B": 			cueName = ResourceNameConstants.RANKB;
			break;

		case "C": 			cueName = ResourceNameConstants.RANKC;
			break;

		case "D": 			cueName = ResourceNameConstants.RANKD;
			break;

		case "": 			cueName = ResourceNameConstants.RANKD;
			break;
		}
			
		return cueName;
	}

	//BMG再生
	public void PlayBgm(int _bgmID)
	{
		_bgmAtomSource.startTime = 0;
		_bgmAtomSource.Play(_bgmID);
	}

	public void PlayBgm(string _cueName)
	{
		_bgmAtomSource.startTime = 0;
		_bgmAtomSource.Play(_cueName);
	}

	//BMGストップ
	public void StopBgm()
	{
		_bgmAtomSource.Stop();
	}

	//SE再生
	public void PlaySe(int _seID)
	{
		this._seAtomSources.Play(_seID);
	}

	public void PlaySe(string cueName)
	{
		this._seAtomSources.Play(cueName);
	}

	public void PlaySe(string cueName, float volume)
	{
		this._seAtomSources.volume = volume;
		this._seAtomSources.Play(cueName);
	}

	// SEストップ
	public void StopSe()
	{
		this._seAtomSources.Stop();
	}

	//ミュージック再生
	public void PlayMusic(int _musicID)
	{
		this._musicAtomSource.startTime = 0;
		this._musicAtomSource.Play(_musicID);
	}

	public void PlayMusic(string _musicName)
	{
		this._musicAtomSource.startTime = 0;
		this._musicAtomSource.Play(_musicName);
	}

	//ミュージック再生
	public void PlayMusicLate(int _musicID, int _time)
	{
		// The start time is kept on the source; PlayMusic sets it back to zero before it plays.
		this._musicAtomSource.startTime = _time;
		this._musicAtomSource.Play(_musicID);
	}

	public void PlayMusicLate(string _musicName, int _time)
	{
		this._musicAtomSource.startTime = _time;
		this._musicAtomSource.Play(_musicName);
	}

	//楽曲ストップ
	public void StopMusic()
	{
		// Unpauses first so the source is not left paused after it stops.
		this.ResumeMusic();
		this._musicAtomSource.Stop();
	}

	public void PauseMusic(){
		_musicAtomSource.Pause (true);
	}

	public void ResumeMusic(){
		if (_musicAtomSource.IsPaused ()) {
			this._musicAtomSource.Pause(false);
		}
	}

	//クラップ再生
	public void PlayClap(int _clapSeID)
	{
		if( !DataManager.ClapFlag ) {
			return;
		}

		this.GetClapSource().Play(_clapSeID);

	}
	
	public void PlayClap(string cueName)
	{
		if( !DataManager.ClapFlag ) {
			return;
		}
		
		this.GetClapSource().Play(cueName);
		
	}

	public void PlayClap(int _clapSeID, float volume)
	{
		if (!DataManager.ClapFlag ) {
			return;
		}

		var source = this.GetClapSource();
		// This volume stays on the pooled source for whichever clap reuses it next, until
		// SetClapSound resets it.
		source.volume = volume;
		source.Play(_clapSeID);
	}

	public void PlayClap(string cueName, float volume)
	{
		if (!DataManager.ClapFlag ) {
			return;
		}
		
		var source = this.GetClapSource();
		source.volume = volume;
		source.Play(cueName);
	}

	//クラップ停止
	public void StopClap()
	{
		for (int i = 0; i < _clapSeAtomSource.Count; i++)
		{
			// Unpausing before stopping leaves sources paused by PauseClap stopped rather than
			// paused.
			_clapSeAtomSource[i].Pause(false);
			_clapSeAtomSource[i].Stop();
		}

	}

	//クラップ停止
	public void PauseClap()
	{
		for (int i = 0; i < _clapSeAtomSource.Count; i++)
		{
			_clapSeAtomSource[i].Pause(true);
		}
	}
	
	//クラップ再開
	public void ResumeClap()
	{
		for (int i = 0; i < _clapSeAtomSource.Count; i++)
		{
			_clapSeAtomSource[i].Pause(false);
		}
	}

	// 再生中でないクラップSorceを返却する
	CriAtomSource GetClapSource(){
		
		// Returns the first stopped or removed source in list order. A source still registered for
		// a held clap can be returned here once it has stopped.
		for (int i = 0; i < _clapSeAtomSource.Count; i++){
			if (this._clapSeAtomSource[i].status == CriAtomSource.Status.Stop ||
			    this._clapSeAtomSource[i].status == CriAtomSource.Status.Removed) {
				return _clapSeAtomSource[i];
			}
		}
		
		// 再生中でないものが無い場合は新たにソースを生成する
		var source = AddCriAtomSource(ResourceNameConstants.CUENAME_CLAP);
		source.volume = DataManager.ClapSoundVolume;
		_clapSeAtomSource.Add(source);
		
		return source;
	}

	public void PlayClapHold(int _clapSeID, string objName)
	{
		if( !DataManager.ClapFlag ) {
			return;
		}
		
		this.GetClapHoldSource( objName ).Play(_clapSeID);
		
	}
	
	public void PlayClapHold(string cueName, string objName)
	{
		if( !DataManager.ClapFlag ) {
			return;
		}
		
		this.GetClapHoldSource(objName).Play(cueName);
		
	}
	
	public void PlayClapHold(int _clapSeID, float volume, string objName)
	{
		if (!DataManager.ClapFlag ) {
			return;
		}
		
		var source = this.GetClapHoldSource( objName );
		source.volume = volume;
		source.Play(_clapSeID);
	}
	
	public void PlayClapHold(string cueName, float volume, string objName)
	{
		if (!DataManager.ClapFlag ) {
			return;
		}
		
		var source = this.GetClapHoldSource( objName );
		source.volume = volume;
		source.Play(cueName);
	}

	public void StopClapHold(string objName){

		if (this._useClapList.ContainsKey (objName)) {
			_useClapList[objName].Stop( );
			this._useClapList.Remove(objName);
		}
	}
	
	// 使用優先度が高い＆使用していないものを取得
	CriAtomSource GetClapHoldSource(string key){

		// 対象名がなければ新規取得
		if( !this._useClapList.ContainsKey( key )){
		
			for (int i = 0; i < _clapSeAtomSource.Count; i++){
				if (this._clapSeAtomSource[i].status == CriAtomSource.Status.Stop ||
				    this._clapSeAtomSource[i].status == CriAtomSource.Status.Removed) {

					// Registers the free source under the key so later calls and StopClapHold find
					// it.
					_useClapList.Add( key, _clapSeAtomSource[i] );
					return _clapSeAtomSource[i];
				}
			}
		} else {
			// A known key gets its existing source back even while it plays, so repeated holds on
			// one object share one source.
			return _useClapList[key];
		}
		
		// 再生中でないものが無い場合は新たにソースを生成する
		var source = AddCriAtomSource(ResourceNameConstants.CUENAME_CLAP, 0, 200);
		source.volume = DataManager.ClapSoundVolume;
		_useClapList.Add( key, source );
		
		_clapSeAtomSource.Add(source);
		
		return source;
	}

	// ミュージックをお試し再生する
	public void PlayMusicSample(string _musicName, float _length, long _startTime)
	{
		// A different song stops the current preview first; the same song while already previewing
		// returns below without restarting.
		if (_playingName != _musicName) {
			StopMusicSample();
		}

		if (this._isSamplePlaying) {
			return;
		}
		_playingName = _musicName;
		this._isSamplePlaying = true;

		coroutine = StartCoroutine (StartSample(_startTime));

	}


	IEnumerator StartSample(long _startTime){

		this._isSamplePlaying = true;

		// Repeats until StopMusicSample ends the coroutine. It plays 15 seconds from _startTime,
		// stops, waits a frame if the 1 second fade-out is still running, then pauses 1.5 seconds.
		for (;;) {
			this._musicSampleAtomSource.player.SetStartTime (_startTime);

			this._musicSampleAtomSource.Play(_playingName);

			yield return new WaitForSeconds (15f);

			this._musicSampleAtomSource.Stop ();

			if (_musicSampleAtomSource.player.IsFading ()) {
				yield return 0;
			}

			yield return new WaitForSeconds (1.5f);
		}
	
	}

	// ミュージックのお試し再生を止める
	public void StopMusicSample()
	{
		this._isSamplePlaying = false;
		this._musicSampleAtomSource.Stop();
		if (coroutine != null) {
			StopCoroutine (coroutine);
		}
	}

	//BMGのボリューム変更
	public void SetBGMSound(float _volume)
	{
		// The BGM volume also drives the music and preview sources.
		this._musicAtomSource.volume = _volume;
		this._bgmAtomSource.volume = _volume;
		this._musicSampleAtomSource.volume = _volume;
	}

	//SEのボリューム変更
	public void SetSESound(float _volume)
	{
		this._seAtomSources.volume = _volume;
	}

	//クラップのボリューム変更
	public void SetClapSound(float _volume)
	{
		for (int i = 0; i < _clapSeAtomSource.Count; i++)
		{
			_clapSeAtomSource[i].volume = _volume;
		}
	}

	void OnApplicationPause(){
		PlayerPrefs.Save(); 
	}

	void OnApplicationQuit(){
		PlayerPrefs.Save(); 
	}
}
