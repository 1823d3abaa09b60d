/*
 * Icon item with a sort order; its sprite is loaded from the icon asset bundle by the stored image
 * file name.
 */
using UnityEngine;

/**
 * アイコンクラス
 */
public class STIcon : STSuperItem
{
	public static readonly string TABLE_NAME = "icon_table";
	private int _sortOrder = 0;

	public STIcon(int id, string name, string spriteName, int sortOrder) : base(id, name, spriteName)
	{
		_sortOrder = sortOrder;
	}

	public int sortOrder
	{
		get { return _sortOrder; }
	}

	// 名前から画像を取得
	protected override Sprite GetSpriteByName()
	{
		return CLAssetBundleManager.instance.LoadAsset<Sprite>
			(AssetBundleId.ICON, _imageFileName);
	}
}
