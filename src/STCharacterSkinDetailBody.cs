/*
 * Popup body that shows one skin: Setup finds the image view on the serialized skin view object,
 * activates it, sets the skin's image and keeps its aspect ratio.
 */
using UnityEngine;
using UnityEngine.UI;
using CLViews;

/**
 * キャラクタースキン詳細ポップアップ
 */
public class STCharacterSkinDetailBody : MonoBehaviour
{
	// インスペクタ上でセットすること
	[SerializeField]
	private STCharacterSkinView _characterSkinView = null;

	public void Setup(STCharacterSkin characterSkin)
	{
		// 画像をセット
		CLImageView characterSkinView = _characterSkinView.gameObject.GetComponent<CLImageView>();
		characterSkinView.gameObject.SetActive(true);
		characterSkinView.SetSprite(characterSkin.image);
		characterSkinView.image.preserveAspect = true;
	}
}
