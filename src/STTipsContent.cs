/*
 * Holds one tip page's title, body, display order and image file name. It also supplies the sprite
 * loader that STDrawableModel's image getter calls on first read.
 */
using UnityEngine;

public class STTipsContent : STDrawableModel {
	public static readonly string TABLE_NAME = "tips_content_table";

	//データ要素
	private int _order = 0;
	private string _title = string.Empty;
	private string _body = string.Empty;
	
	//TipContentの単体要素
	public STTipsContent(int id, string title, string body, string imageFileName, int order) : base(id, imageFileName) {		
		_title = title;
		_body = body;
		_order = order;
	}

	// 表示タイトル
	public string title {
		get { return _title; }
	}

	// 本文
	public string body {
		get { return _body; }
	}

	// 表示順
	public int order {
		get { return _order; }
	}


	// 画像の読み込み
	protected override Sprite GetSpriteByName() {
		// Loads the sprite by file name from the UI asset bundle.
		return CLAssetBundleManager.instance.LoadAsset<Sprite>(AssetBundleId.UI, _imageFileName);
	}

}
