/*
 * Base event record holding a title, start and finish dates, and a button image model. The
 * constructor builds that model from the event-button asset bundle and the given image name, and
 * the button sprite is always read through it.
 */
using UnityEngine;

/**
 * イベント基底モデル
 */
public class STBaseEvent : STSuperMasterDataModel
{
	private string _title = string.Empty; // イベントタイトル
	private System.DateTime _startDate; // イベント開始日
	private System.DateTime _finishDate; // イベント終了日
	private STAssetBundleImageModel _buttonImageModel = null; // ボタン画像のモデル

	/**
	 * コンストラクタ
	 * @param id : マスタデータID
	 */
	public STBaseEvent(int id, string title,
		System.DateTime startDate, System.DateTime finishDate, string buttonImageName) : base(id)
	{
		_title = title;
		_startDate = startDate;
		_finishDate = finishDate;
		_buttonImageModel = new STAssetBundleImageModel(AssetBundleId.EVENT_BUTTON, buttonImageName);
	}

	public string title
	{
		get { return _title; }
	}

	public System.DateTime startDate
	{
		get { return _startDate; }
	}

	public System.DateTime finishDate
	{
		get { return _finishDate; }
	}

	public STAssetBundleImageModel buttonImageModel
	{
		get { return _buttonImageModel; }
	}

	/// <summary>
	/// Reads the sprite from the image model created in the constructor.
	/// </summary>
	public Sprite GetEventButtonSprite()
	{
		return _buttonImageModel.image;
	}
}
