/*
 * General item whose stored name is used as a localization key and translated on each read; its
 * sprite comes from the item asset bundle.
 */
using UnityEngine;

public class STItem : STSuperItem
{
	public static readonly string TABLE_NAME = "item_table";
	public override string name
	{
		get { return CLLanguageManager.Instance.GetLocalizedText(_name); }
	}

	public STItem(int id, string name, string spriteName) : base(id, name, spriteName)
	{
	}

	// 名前から画像を取得
	protected override Sprite GetSpriteByName()
	{
		return CLAssetBundleManager.instance.LoadAsset<Sprite>
			(AssetBundleId.ITEM, _imageFileName);
	}
}
