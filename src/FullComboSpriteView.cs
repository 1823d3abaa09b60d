/*
 * Switches a six-part full-combo graphic between its all-perfect and plain full-combo artwork,
 * then sizes every part to its sprite's native pixel size.
 */
using UnityEngine;

public class FullComboSpriteView : MonoBehaviour
{
	public Sprite[] m_allPerfectSprites;

	public Sprite[] m_fullComboSprites;

	public UI2DSprite[] m_ui2dSprites;

	public FullComboSpriteView()
	{
	}

	public void SetUp(bool isAllPerfect)
	{
		if (!isAllPerfect)
		{
			this.SetSprites(this.m_fullComboSprites);
		}
		else
		{
			this.SetSprites(this.m_allPerfectSprites);
		}
	}

	/// <summary>
	/// Needs at least five sprites and six UI2DSprites or the indexing throws; the last two slots
	/// both receive sprites[4].
	/// </summary>
	private void SetSprites(Sprite[] sprites)
	{
		this.m_ui2dSprites[0].sprite2D = sprites[0];
		this.m_ui2dSprites[1].sprite2D = sprites[1];
		this.m_ui2dSprites[2].sprite2D = sprites[2];
		this.m_ui2dSprites[3].sprite2D = sprites[3];
		this.m_ui2dSprites[4].sprite2D = sprites[4];
		this.m_ui2dSprites[5].sprite2D = sprites[4];
		UI2DSprite[] mUi2dSprites = this.m_ui2dSprites;
		for (int i = 0; i < (int)mUi2dSprites.Length; i++)
		{
			mUi2dSprites[i].MakePixelPerfect();
		}
	}

	private enum SpriteType
	{
		LABEL,
		BLUREFFECT,
		VERTICALBLUR,
		CENTERFLARE,
		FLARELEFT,
		FLARERIGHT
	}
}
