/*
 * Fills a tips panel for one note type, chosen by number. The number is cast to the tips enum, and
 * its integer value indexes the name and description arrays and builds the sprite names. For the
 * double note only, the note sprite is cloned under a child panel, and the original and the clone
 * are placed at mirrored X offsets, so two notes show side by side.
 */
using System;
using UnityEngine;

public class TipsController : MonoBehaviour {
	[SerializeField]
	private UILabel m_noteNameLabel;
	[SerializeField]
	private UILabel m_noteDescriptionLabel;
	[SerializeField]
	private UISprite m_noteSprite;
	[SerializeField]
	private UISprite m_tipsNumSprite;
	public void SettingsTips(int tipsNum) {
		TipsConstants.TipsType type = (TipsConstants.TipsType)Enum.ToObject(typeof(TipsConstants.TipsType), tipsNum);

		switch (type) {
			case TipsConstants.TipsType.DOUBLENOTE:
				// The clone is made before the original's sprite name is set below, so it gets its
				// sprite name on its own.
				GameObject tipsSpecialNote = NGUITools.AddChild(gameObject.transform.GetChild(TipsConstants.tipsObjects).gameObject, m_noteSprite.gameObject);
				m_noteSprite.gameObject.transform.localPosition = new Vector3(TipsConstants.doubleTapNotePositionX, m_noteSprite.gameObject.transform.localPosition.y, 0);
				// Mirrors the original: the original sits at +X and the clone at -X, both at the
				// original's height.
				tipsSpecialNote.transform.localPosition = new Vector3(-TipsConstants.doubleTapNotePositionX, m_noteSprite.gameObject.transform.localPosition.y, 0);
				var specialSprite = tipsSpecialNote.GetComponent<UISprite>();
				specialSprite.spriteName = TipsConstants.tipsNoteSpriteNamePrefix + (int)type;
				specialSprite.MakePixelPerfect();
				break;
			default:
				break;
		}

		m_noteNameLabel.text = TipsConstants.noteName[(int)type];
		m_noteSprite.spriteName = TipsConstants.tipsNoteSpriteNamePrefix + (int)type;
		m_noteSprite.MakePixelPerfect();
		m_tipsNumSprite.spriteName = TipsConstants.tipsNumSpriteNamePrefix + (int)type;
		m_tipsNumSprite.MakePixelPerfect();
		m_noteDescriptionLabel.text = TipsConstants.noteDescriptions[(int)type];
	}
};
