// Part of the stand-in for the Unity engine: UI layout groups, ContentSizeFitter, LayoutElement and ScrollRect; settings are kept, nothing is laid out or scrolled.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class LayoutGroup : UIBehaviour
	{
		public TextAnchor childAlignment { get; set; }
	}

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		public float spacing { get; set; }
		public bool childForceExpandWidth { get; set; } = true;
		public bool childForceExpandHeight { get; set; } = true;
	}

	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

	public class GridLayoutGroup : LayoutGroup
	{
		public enum Corner { UpperLeft, UpperRight, LowerLeft, LowerRight }
		public enum Axis { Horizontal, Vertical }
		public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }
		int m_Count = 2;
		public Corner startCorner { get; set; }
		public Axis startAxis { get; set; }
		public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
		public Vector2 spacing { get; set; }
		public Constraint constraint { get; set; }
		public int constraintCount { get { return m_Count; } set { m_Count = Math.Max(1, value); } }
	}

	public class ContentSizeFitter : UIBehaviour { }
	public class LayoutElement : UIBehaviour { }

	public class ScrollRect : UIBehaviour
	{
		RectTransform m_Content;
		// Unset on a designer-made object, it is a child "Content", as the designer's template has it.
		public RectTransform content
		{
			get { if (m_Content == null && gameObject != null && gameObject.wired) m_Content = (RectTransform)Wiring.NewWired("Content", null, transform).transform; return m_Content; }
			set { m_Content = value; }
		}
		public bool horizontal { get; set; } = true;
		public bool vertical { get; set; } = true;
	}
}
