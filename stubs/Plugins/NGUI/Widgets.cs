// Stand-in for the NGUI asset: widgets (UIWidget, UILabel, UISprite, UI2DSprite, UI2DSpriteAnimation), UIPanel and UIDrawCall; they hold state, nothing is drawn.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth;

	public Color color { get => mColor; set => mColor = value; }
	public override float alpha { get => mColor.a; set => mColor.a = Mathf.Clamp01(value); }
	public int depth { get => mDepth; set => mDepth = value; }
	public int width { get => mWidth; set => mWidth = Mathf.Max(2, value); }
	public int height { get => mHeight; set => mHeight = Mathf.Max(2, value); }
	public Vector2 localSize => new Vector2(mWidth, mHeight);

	public void SetDimensions(int w, int h) { width = w; height = h; }

	/// <summary>No art here, so the widget keeps its size.</summary>
	public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;
	[SerializeField] int mSpacingX;

	public string text { get => mText; set => mText = value ?? ""; }
	public int fontSize { get => mFontSize; set => mFontSize = Mathf.Max(0, value); }
	public int spacingX { get => mSpacingX; set => mSpacingX = value; }
}

public class UISprite : UIWidget
{
	[SerializeField] string mSpriteName = "";
	[SerializeField] float mFillAmount = 1f;

	public string spriteName { get => mSpriteName; set => mSpriteName = value ?? ""; }
	public float fillAmount { get => mFillAmount; set => mFillAmount = Mathf.Clamp01(value); }
}

public class UI2DSprite : UIWidget
{
	[SerializeField] Sprite mSprite;

	public Sprite sprite2D { get => mSprite; set => mSprite = value; }
}

/// <summary>Steps UI2DSprite.sprite2D (or a SpriteRenderer's sprite) through frames at framerate.</summary>
public class UI2DSpriteAnimation : MonoBehaviour
{
	public int framerate = 20;
	public bool ignoreTimeScale = true;
	public bool loop = true;
	public Sprite[] frames;

	int mIndex;
	float mNext;
	bool mShowing;

	public void ResetToBeginning()
	{
		mIndex = 0;
		mShowing = false;
		Apply();
	}

	void Update()
	{
		if (frames == null || frames.Length == 0) { enabled = false; return; }
		if (framerate == 0) return;
		float time = ignoreTimeScale ? Time.unscaledTime : Time.time;
		if (mShowing && time < mNext) return;
		if (mShowing)
		{
			int next = framerate > 0 ? mIndex + 1 : mIndex - 1;
			if (!loop && (next < 0 || next >= frames.Length)) { enabled = false; return; }
			mIndex = NGUIMath.RepeatIndex(next, frames.Length);
		}
		mShowing = true;
		mNext = time + Mathf.Abs(1f / framerate);
		Apply();
	}

	void Apply()
	{
		if (frames == null || frames.Length == 0) return;
		Sprite s = frames[Mathf.Clamp(mIndex, 0, frames.Length - 1)];
		if (TryGetComponent(out UI2DSprite ui)) ui.sprite2D = s;
		else if (TryGetComponent(out SpriteRenderer sr)) sr.sprite = s;
	}
}

public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;
	[SerializeField] Vector2 mClipOffset;
	[SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
	public int depth;

	public override float alpha { get => mAlpha; set => mAlpha = Mathf.Clamp01(value); }
	public Vector2 clipOffset { get => mClipOffset; set => mClipOffset = value; }
	/// <summary>The clipped area before clipOffset: centre x, y and size z, w.</summary>
	public Vector4 baseClipRegion { get => mClipRange; set => mClipRange = value; }

	/// <summary>The nearest panel on trans or above it. With none, a designer-made hierarchy has its panel on the top object
	/// (a panel prefab's root under "UI Root", else the root): a wired one answers by adding it, others give null.</summary>
	public static UIPanel Find(Transform trans)
	{
		Transform top = null;
		for (Transform t = trans; t != null; t = t.parent)
		{
			if (t.TryGetComponent(out UIPanel p)) return p;
			if (top == null && (t.parent == null || t.parent.name == "UI Root")) top = t;
		}
		return top != null ? top.GetComponent<UIPanel>() : null;
	}
}

public class UIDrawCall : MonoBehaviour
{
	/// <summary>Nothing is drawn, so there are no draw calls to release.</summary>
	public static void ReleaseInactive() { }
}
