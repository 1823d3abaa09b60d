// Part of the stand-in for the Unity engine: UI graphics (Graphic, Image, RawImage, Text, Mask, Shadow/Outline, CanvasScaler); nothing is drawn, state is kept.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		public virtual Color color { get; set; } = Color.white;
		public virtual bool raycastTarget { get; set; } = true;
		/// <summary>
		/// Unset, this gives null here, while Unity's getter falls back to the graphic's default
		/// material.
		/// </summary>
		public virtual Material material { get; set; }
		/// <summary>
		/// Null here for every graphic that does not override it, an Image with a sprite included.
		/// Unity gives the sprite's texture or a white texture.
		/// </summary>
		public virtual Texture mainTexture { get { return null; } }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		float m_FillAmount = 1f;
		public Sprite sprite { get; set; }
		public Type type { get; set; }
		public bool preserveAspect { get; set; }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture { get; set; }
		public Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public override Texture mainTexture { get { return texture; } }
	}

	public class Text : MaskableGraphic
	{
		string m_Text = "";
		public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
		public Font font { get; set; }
		public int fontSize { get; set; } = 14;
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
		public bool resizeTextForBestFit { get; set; }
		public HorizontalWrapMode horizontalOverflow { get; set; }
		public VerticalWrapMode verticalOverflow { get; set; }
	}

	// Present in the designer's UI; they have no state the game touches.
	public class Mask : UIBehaviour { }
	public class Shadow : UIBehaviour { }
	public class Outline : Shadow { }
	public class CanvasScaler : UIBehaviour { }
}

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum HorizontalWrapMode { Wrap, Overflow }
	public enum VerticalWrapMode { Truncate, Overflow }
	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

	public sealed class Canvas : Behaviour
	{
		public RenderMode renderMode { get; set; }
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public bool overrideSorting { get; set; }
		/// <summary>
		/// Does nothing.
		/// </summary>
		public static void ForceUpdateCanvases() { }
	}

	public sealed class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;
		public bool interactable { get; set; } = true;
		public bool blocksRaycasts { get; set; } = true;
		public bool ignoreParentGroups { get; set; }
	}
}
