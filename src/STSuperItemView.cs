using UnityEngine;

/// <summary>
/// スーパーアイテム表示ビューのコンポーネント
/// </summary>
public class STSuperItemView : MonoBehaviour {

	/// <summary>
	/// アイテムの画像ビュー
	/// </summary>
	[SerializeField]
	protected CLViews.CLImageView _itemImage;

	/// <summary>
	/// アイテムの名前ラベル
	/// </summary>
	[SerializeField]
	protected CLViews.CLTextView _nameLabel;

	/// <summary>
	/// アイテムの画像ビューの取得
	/// </summary>
	/// <value>アイテムの画像ビュー</value>
	public CLViews.CLImageView itemImage {
		get {
			return this._itemImage;
		}
	}

	/// <summary>
	/// アイテムの名前ラベルの取得
	/// </summary>
	/// <value>アイテムの名前ラベル</value>
	public CLViews.CLTextView nameLabel {
		get {
			return this._nameLabel;
		}
	}

	/// <summary>
	/// スーパーアイテムを指定して、スーパーアイテム表示ビューのセットアップを行う
	/// </summary>
	/// <param name="item">表示するアイテム</param>
	public virtual void Setup(STSuperItem item) {
		// A null item leaves the existing name and image untouched.
		if (item == null) {
			return;
		}
		
		// item name
		if (this.nameLabel) {
			// Derived views may overwrite this plain name with a localized one after this call.
			this.nameLabel.SetText(item.name);
		}

		// item image
		if (this.itemImage) {
			this.itemImage.SetSprite (item.image);
		}
	}
}
