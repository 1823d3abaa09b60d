/*
 * Fills three optional text views with a song's name, composer and play length. Setup by id looks
 * the song up in the music master and hands the result to Setup by model, which subclasses
 * override or extend. A null song logs a warning and shows placeholder text instead. Each view is
 * written only when assigned, so a prefab may leave any of them empty.
 */
using UnityEngine;

/// <summary>
/// 曲情報表示ビューコンポーネント
/// </summary>
public class STMusicInfoView : MonoBehaviour {

	/// <summary>
	/// 楽曲名を表示するテキストビュー
	/// </summary>
	[SerializeField]
	protected CLViews.CLTextView _MusicNameText;

	/// <summary>
	/// 作曲者名を表示するテキストビュー
	/// </summary>
	[SerializeField]
	protected CLViews.CLTextView _AuthorText;

	/// <summary>
	/// 再生時間を表示するテキストビュー
	/// </summary>
	[SerializeField]
	protected CLViews.CLTextView _lengthText;

	/// <summary>
	/// 楽曲名を表示するテキストビューの取得と設定
	/// </summary>
	/// <value>楽曲名を表示するテキストビュー</value>
	public CLViews.CLTextView MusicNameText {
		get {
			return this._MusicNameText;
		}
		set {
			this._MusicNameText = value;
		}
	}

	/// <summary>
	/// 作曲者名を表示するテキストビューの取得と設定
	/// </summary>
	/// <value>作曲者名を表示するテキストビュー</value>
	public CLViews.CLTextView AuthorText {
		get {
			return this._AuthorText;
		}
		set {
			this._AuthorText = value;
		}
	}

	/// <summary>
	/// 再生時間を表示するテキストビューの取得と設定
	/// </summary>
	/// <value>The length Text.</value>
	public CLViews.CLTextView lengthText {
		get {
			return this._lengthText;
		}
		set {
			this._lengthText = value;
		}
	}
	
	/// <summary>
	/// 楽曲IDを指定して、曲情報表示ビューのセットアップを行う
	/// </summary>
	/// <param name="musicId">楽曲ID</param>
	public virtual void Setup(int musicId)
	{
		// Whatever the lookup returns, null included, goes on to the model overload, which handles
		// the null case.
		STMusic music = STModelManager<STMusicMaster>.instance.FindMusicById (musicId);
		
		Setup (music);
	}
	
	/// <summary>
	/// 楽曲マスタを指定して、曲情報表示ビューのセットアップを行う
	/// </summary>
	/// <param name="music">楽曲マスタ</param>
	public virtual void Setup(STMusic music)
	{
		// check
		if (music == null) {
			Debug.LogWarning ("[MusicInfoView Error] music is null!!");
			if (this._MusicNameText) {
				this._MusicNameText.SetText ("Unknown");
			}
			if (this._AuthorText) {
				this._AuthorText.SetText ("Unknown");
			}
			if (this._lengthText) {
				this._lengthText.SetText ("0:00");
			}
			return;
		}

		if (this._MusicNameText) {
			this._MusicNameText.SetText(music.name);
		}
		
		if (this._AuthorText) {
			// The song stores a composer id, not a name; the composer master turns it into the
			// displayed name.
			this._AuthorText.SetText(STModelManager<STAuthorMaster>.instance.GetAuthorNameById( music.author) );
		}

		if (this._lengthText) {
			this._lengthText.SetText (music.GetMusicLength ());
		}
	}

	/// <summary>
	/// 楽曲名を表示するテキストビューのアクティブかどうか
	/// </summary>
	/// <param name="active">アクティブにする場合は「true」、それ以外は「false」</param>
	public void SetMusicNameActive(bool active)
	{
		// Unlike Setup, this does not check the field, so the name view must be assigned before it
		// is called.
		this._MusicNameText.gameObject.SetActive (active);
	}
}
