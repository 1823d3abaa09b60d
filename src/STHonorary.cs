/*
 * Honorary title item with a sort order; its sprite is loaded from the honorary-title asset bundle
 * by the image file name kept in the drawable base.
 */
using UnityEngine;

/**
 * 称号クラス
 */
public class STHonorary : STSuperItem
{
	public static readonly string TABLE_NAME = "honorary_title_table";
	private int _sortOrder = 0;

	public STHonorary(int id, string name, string spriteName, int sortOrder) : base(id, name, spriteName)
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
			(AssetBundleId.HONORARY_TITLE, _imageFileName);
	}
}
