// Stand-in for the NGUI asset: UIGrid (lays out its children), UIScrollView and UIDragScrollView (a finger's drag scrolls it; on release it
// recentres), UICenterOnChild (moves the panel so a child is at its centre).
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical, CellSnap }

	public Arrangement arrangement = Arrangement.Horizontal;
	/// <summary>0: one line.</summary>
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;

	void Start() { Reposition(); }

	/// <summary>The children in sibling order (the active ones when hideInactive).</summary>
	public List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		}
		return list;
	}

	public Transform GetChild(int index)
	{
		List<Transform> list = GetChildList();
		return index >= 0 && index < list.Count ? list[index] : null;
	}

	public int GetIndex(Transform trans) => GetChildList().IndexOf(trans);

	/// <summary>Places the children cell by cell: rightwards (Horizontal) or downwards (Vertical), wrapping after maxPerLine.</summary>
	public void Reposition()
	{
		List<Transform> list = GetChildList();
		for (int i = 0; i < list.Count; ++i)
		{
			Transform t = list[i];
			int along = maxPerLine > 0 ? i % maxPerLine : i;
			int across = maxPerLine > 0 ? i / maxPerLine : 0;
			float z = t.localPosition.z;
			if (arrangement == Arrangement.CellSnap)
			{
				Vector3 p = t.localPosition;
				if (cellWidth > 0f) p.x = Mathf.Round(p.x / cellWidth) * cellWidth;
				if (cellHeight > 0f) p.y = Mathf.Round(p.y / cellHeight) * cellHeight;
				t.localPosition = p;
			}
			else if (arrangement == Arrangement.Horizontal) t.localPosition = new Vector3(cellWidth * along, -cellHeight * across, z);
			else t.localPosition = new Vector3(cellWidth * across, -cellHeight * along, z);
		}
	}
}

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted }

	public Movement movement = Movement.Horizontal;
	UIPanel mPanel;
	Vector3 mStartPosition;
	Vector2 mStartOffset;
	bool mStarted;

	public UIPanel panel
	{
		get
		{
			if (mPanel == null) mPanel = GetComponent<UIPanel>();
			return mPanel;
		}
	}

	void Start()
	{
		mStartPosition = transform.localPosition;
		if (panel != null) mStartOffset = panel.clipOffset;
		mStarted = true;
	}

	/// <summary>Back to the scrolled position it started with.</summary>
	public void ResetPosition()
	{
		if (!mStarted || panel == null) return;
		transform.localPosition = mStartPosition;
		panel.clipOffset = mStartOffset;
	}

	/// <summary>A finger moved by delta screen pixels: the content follows it along the view's movement.</summary>
	internal void Drag(Vector2 delta)
	{
		Camera cam = UICamera.currentCamera;
		float unitsPerPixel = cam != null ? 2f * cam.orthographicSize / cam.pixelHeight : 1f;
		Vector3 s = transform.lossyScale;
		Vector3 offset = new Vector3(delta.x * unitsPerPixel / s.x, delta.y * unitsPerPixel / s.y, 0f);
		if (movement == Movement.Horizontal) offset.y = 0f;
		if (movement == Movement.Vertical) offset.x = 0f;
		MoveRelative(offset);
	}

	/// <summary>The finger lifted: a view with a UICenterOnChild settles on the child nearest its centre.</summary>
	internal void Press(bool pressed)
	{
		UICenterOnChild center = GetComponentInChildren<UICenterOnChild>();
		if (!pressed && center != null && center.enabled) center.Recenter();
	}

	/// <summary>Scrolls by offset (in the panel's space): the content moves, the visible area keeps its place.</summary>
	internal void MoveRelative(Vector3 offset)
	{
		Vector3 s = transform.localScale;
		transform.localPosition += new Vector3(offset.x * s.x, offset.y * s.y, 0f);
		if (panel != null) panel.clipOffset -= new Vector2(offset.x, offset.y);
	}
}

/// <summary>On a collider: the drag of a finger that pressed it scrolls the scroll view (its own parents' one if unset).</summary>
public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	UIScrollView View() => scrollView != null ? scrollView : NGUITools.FindInParents<UIScrollView>(gameObject);

	void OnPress(bool pressed) { UIScrollView sv = View(); if (sv != null && enabled) sv.Press(pressed); }

	void OnDrag(Vector2 delta) { UIScrollView sv = View(); if (sv != null && enabled) sv.Drag(delta); }
}

/// <summary>Sits on the grid of a scroll view; CenterOn scrolls the view so that the child is at the panel's centre.</summary>
public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);
	public delegate void OnFinished();

	public OnCenterCallback onCenter;
	public OnFinished onFinished;

	GameObject mCenteredObject;
	public GameObject centeredObject => mCenteredObject;

	UIScrollView ScrollView() => NGUITools.FindInParents<UIScrollView>(gameObject);

	/// <summary>The child's place in the panel's space, relative to the panel's current centre.</summary>
	static Vector3 OffsetFromCentre(UIScrollView sv, Transform target)
	{
		Vector3 p = sv.transform.InverseTransformPoint(target.position);
		UIPanel panel = sv.panel;
		Vector2 c = panel != null ? panel.clipOffset + new Vector2(panel.baseClipRegion.x, panel.baseClipRegion.y) : Vector2.zero;
		return new Vector3(p.x - c.x, p.y - c.y, 0f);
	}

	/// <summary>Centres on the active child nearest the panel's centre.</summary>
	public void Recenter()
	{
		UIScrollView sv = ScrollView();
		if (sv == null) return;
		Transform best = null;
		float min = float.MaxValue;
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeInHierarchy) continue;
			float d = OffsetFromCentre(sv, t).sqrMagnitude;
			if (d < min) { min = d; best = t; }
		}
		if (best != null) CenterOn(best);
	}

	public void CenterOn(Transform target)
	{
		if (target == null) return;
		UIScrollView sv = ScrollView();
		if (sv != null) sv.MoveRelative(-OffsetFromCentre(sv, target));
		mCenteredObject = target.gameObject;
		if (onCenter != null) onCenter(mCenteredObject);
		if (onFinished != null) onFinished();
	}
}
