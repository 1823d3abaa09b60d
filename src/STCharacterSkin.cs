/*
 * Character skin with a name, an order used to choose a default skin, and main and thumbnail
 * images from the character-skin asset bundle. The main image name goes to the drawable base,
 * while the thumbnail is loaded on first read and then cached.
 */
using UnityEngine;

/**
 * キャラクタスキンクラス
 */
public class STCharacterSkin : STDrawableModel
{
	public static readonly string TABLE_NAME = "character_skin_table";
	private string _name = string.Empty; // キャラクタスキン名
	private int _order; // 優先度
	private string _thumbnailImageName; // サムネイル画像名
	private Sprite _thumbnailImage; // サムネイル画像

	public STCharacterSkin(int id, string name, int order, string imageFileName, string thumbnailImageName) : base(id, imageFileName)
	{
		_name = name;
		_order = order;
		_thumbnailImageName = thumbnailImageName;
	}

	public string name
	{
		get { return _name; }
	}

	public int order
	{
		get { return _order; }
	}

	public string thumbnailImageName
	{
		get { return _thumbnailImageName; }
	}

	// サムネイル画像、存在しない場合は取得する
	public Sprite thumbnailImage
	{
		get
		{
			// A null cache, including after null is assigned through the setter, triggers a fresh
			// load on the next read.
			if (_thumbnailImage == null)
			{
				_thumbnailImage = GetThumbnailByName();
			}

			return _thumbnailImage;
		}
		set
		{
			_thumbnailImage = value;
		}
	}

	// 名前から画像を取得
	protected override Sprite GetSpriteByName()
	{
		return CLAssetBundleManager.instance.LoadAsset<Sprite>
			(AssetBundleId.CHARACTER_SKIN, _imageFileName);
	}

	// 名前からサムネイル画像を取得
	protected Sprite GetThumbnailByName()
	{
		return CLAssetBundleManager.instance.LoadAsset<Sprite>
			(AssetBundleId.CHARACTER_SKIN, _thumbnailImageName);
	}
}
