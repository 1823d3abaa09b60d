/*
 * On click, swaps a UISprite to the sprite named in m_changeSpriteName and resizes it
 * pixel-perfect.
 */
using UnityEngine;

public class IsPushedButtonSpriteChange : MonoBehaviour {

	public UISprite m_changeSprite;
	public string m_changeSpriteName = string.Empty;

	public void OnClick() {
		if (m_changeSpriteName.Equals(string.Empty)) {
            Debug.Log("<color=yellow>Sprite is Null </color>変更するスプライトの名前をm_changeSpriteNameで指定してください");
			return;
		}
		// Falls back to the UISprite on this object and keeps it for later clicks.
		if (m_changeSprite == null) {
			m_changeSprite = GetComponent<UISprite>();
		}
		m_changeSprite.spriteName = m_changeSpriteName;
		m_changeSprite.MakePixelPerfect();
	}

}
