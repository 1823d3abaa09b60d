// Part of the stand-in for the Unity engine: Transform and RectTransform (hierarchy, local/world pose, UI rect).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum Space { World = 0, Self = 1 }

	public partial class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 localPos = Vector3.zero, localScl = Vector3.one;
		internal Quaternion localRot = Quaternion.identity;
		internal Vector3? eulerHint;
		protected internal Transform() { }
		// a designer value of scenes.txt (Transform(componentsListed=true)): the line lists all of this object's components, so
		// GetComponent of one it lacks answers null, as the finished prefab does, instead of adding it
		internal bool componentsListed { get => !go.wired; set => go.wired = !value; }

		public Transform parent { get => parentT; set => SetParent(value, true); }
		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == parentT) return;
			if (p != null && (p == this || p.IsChildOf(this))) { Debug.LogError("Cannot make a transform a child of itself"); return; }
			Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
			Lifecycle.Reparent(this, p, -1);
			if (worldPositionStays)
			{
				position = wp; rotation = wr;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScl = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
			}
			Lifecycle.RefreshActivation(gameObject);
		}
		static float Div(float a, float b) => b == 0f ? a : a / b;

		public Transform root { get { var t = this; while (t.parentT != null) t = t.parentT; return t; } }
		public int childCount => children.Count;
		/// <summary>
		/// An out-of-range index throws the List's ArgumentOutOfRangeException here, unlike Unity,
		/// which throws a UnityException saying the child index is out of bounds.
		/// </summary>
		public Transform GetChild(int index) => children[index];
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
		public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.parentT) if (t == p) return true; return false; }
		public Transform Find(string n)
		{
			if (n == null) return null;
			Transform cur = this;
			foreach (var part in n.Split('/'))
			{
				if (part.Length == 0) continue;
				cur = cur.children.FirstOrDefault(c => !c.destroyed && c.name == part);
				if (cur == null) return null;
			}
			return cur;
		}
		[Obsolete] public Transform FindChild(string n) => Find(n);
		public int GetSiblingIndex() => parentT != null ? parentT.children.IndexOf(this) : gameObject.rootScene?.roots.IndexOf(gameObject) ?? 0;
		public void SetSiblingIndex(int index)
		{
			if (parentT != null) Move(parentT.children, this, index);
			else if (gameObject.rootScene != null) Move(gameObject.rootScene.roots, gameObject, index);
		}
		static void Move<T>(List<T> l, T item, int index) { l.Remove(item); l.Insert(Math.Max(0, Math.Min(index, l.Count)), item); }
		public void SetAsFirstSibling() => SetSiblingIndex(0);
		public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
		public void DetachChildren() { foreach (var c in children.ToArray()) c.SetParent(null); }
		public bool hasChanged { get; set; }
		public int hierarchyCount => AllDescendants(true).Count();
		// pre-order walk of this object and its descendants; skips inactive subtrees unless includeInactive
		internal IEnumerable<Transform> AllDescendants(bool includeInactive)
		{
			if (destroyed || (!includeInactive && !gameObject.activeInHierarchy)) yield break;
			yield return this;
			foreach (var c in children.ToArray()) foreach (var d in c.AllDescendants(includeInactive)) yield return d;
		}

		// ---- pose ----
		public Vector3 localPosition { get => localPos; set { localPos = value; hasChanged = true; } }
		public Quaternion localRotation { get => localRot; set { localRot = value; eulerHint = null; hasChanged = true; } }
		public Vector3 localScale { get => localScl; set { localScl = value; hasChanged = true; } }
		public Vector3 localEulerAngles { get => eulerHint ?? localRot.eulerAngles; set { localRot = Quaternion.Euler(value); eulerHint = value; hasChanged = true; } }
		public Vector3 position
		{
			get => parentT == null ? localPos : parentT.TransformPoint(localPos);
			set => localPosition = parentT == null ? value : parentT.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => parentT == null ? localRot : parentT.rotation * localRot;
			set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
		}
		public Vector3 eulerAngles { get => parentT == null ? localEulerAngles : rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl);
		public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }
		public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localRot * Vector3.Scale(localScl, p) + localPos;
			return parentT == null ? v : parentT.TransformPoint(v);
		}
		public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = parentT == null ? p : parentT.InverseTransformPoint(p);
			v = Quaternion.Inverse(localRot) * (v - localPos);
			return new Vector3(Div(v.x, localScl.x), Div(v.y, localScl.y), Div(v.z, localScl.z));
		}
		public Vector3 InverseTransformPoint(float x, float y, float z) => InverseTransformPoint(new Vector3(x, y, z));
		public Vector3 TransformDirection(Vector3 d) => rotation * d;
		public Vector3 TransformDirection(float x, float y, float z) => TransformDirection(new Vector3(x, y, z));
		public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;
		public Vector3 TransformVector(Vector3 v) => TransformPoint(v) - TransformPoint(Vector3.zero);
		public Vector3 InverseTransformVector(Vector3 v) => InverseTransformPoint(v) - InverseTransformPoint(Vector3.zero);
		public void SetPositionAndRotation(Vector3 p, Quaternion r) { position = p; rotation = r; }
		public void SetLocalPositionAndRotation(Vector3 p, Quaternion r) { localPosition = p; localRotation = r; }
		public void Translate(Vector3 t) => Translate(t, Space.Self);
		public void Translate(Vector3 t, Space relativeTo) => position += relativeTo == Space.World ? t : TransformDirection(t);
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);
		public void Translate(float x, float y, float z, Space relativeTo) => Translate(new Vector3(x, y, z), relativeTo);
		public void Translate(Vector3 t, Transform relativeTo) => position += relativeTo == null ? t : relativeTo.TransformDirection(t);
		public void Rotate(Vector3 eulers) => Rotate(eulers, Space.Self);
		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			var q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) localRotation = localRot * q; else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z), Space.Self);
		public void Rotate(float x, float y, float z, Space relativeTo) => Rotate(new Vector3(x, y, z), relativeTo);
		public void Rotate(Vector3 axis, float angle) => Rotate(axis, angle, Space.Self);
		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			var q = Quaternion.AngleAxis(angle, axis);
			if (relativeTo == Space.Self) localRotation = localRot * q; else rotation = q * rotation;
		}
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			var q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
		public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
		public void LookAt(Vector3 worldPosition, Vector3 worldUp) { var d = worldPosition - position; if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp); }

		internal virtual void CopyPoseFrom(Transform s) { localPos = s.localPos; localRot = s.localRot; localScl = s.localScl; eulerHint = s.eulerHint; }
	}

	public partial class RectTransform : Transform
	{
		public enum Axis { Horizontal = 0, Vertical = 1 }
		public enum Edge { Left = 0, Right = 1, Top = 2, Bottom = 3 }
		internal Vector2 aMin = new Vector2(0.5f, 0.5f), aMax = new Vector2(0.5f, 0.5f), piv = new Vector2(0.5f, 0.5f), size = new Vector2(100f, 100f);
		protected internal RectTransform() { }
		/// <summary>
		/// Declared but never raised by this stub, unlike Unity, which invokes it when driven
		/// RectTransform properties need reapplying.
		/// </summary>
		public static event Action<RectTransform> reapplyDrivenProperties;

		Rect ParentRect => parentT is RectTransform p ? p.rect : Rect.zero;
		Vector2 AnchorRef { get { var pr = ParentRect; var a = new Vector2(Mathf.Lerp(aMin.x, aMax.x, piv.x), Mathf.Lerp(aMin.y, aMax.y, piv.y)); return new Vector2(pr.x + a.x * pr.width, pr.y + a.y * pr.height); } }
		public Vector2 anchoredPosition
		{
			get { var r = AnchorRef; return new Vector2(localPos.x - r.x, localPos.y - r.y); }
			set { var r = AnchorRef; localPosition = new Vector3(value.x + r.x, value.y + r.y, localPos.z); }
		}
		public Vector3 anchoredPosition3D { get { var a = anchoredPosition; return new Vector3(a.x, a.y, localPos.z); } set { anchoredPosition = value; localPos.z = value.z; } }
		public Vector2 anchorMin { get => aMin; set { var ap = anchoredPosition; aMin = value; anchoredPosition = ap; } }
		public Vector2 anchorMax { get => aMax; set { var ap = anchoredPosition; aMax = value; anchoredPosition = ap; } }
		public Vector2 pivot { get => piv; set => piv = value; }
		public Vector2 sizeDelta { get => size; set => size = value; }
		public Rect rect
		{
			get
			{
				var pr = ParentRect;
				float w = size.x + (aMax.x - aMin.x) * pr.width, h = size.y + (aMax.y - aMin.y) * pr.height;
				return new Rect(-piv.x * w, -piv.y * h, w, h);
			}
		}
		public Vector2 offsetMin
		{
			get => anchoredPosition - Vector2.Scale(size, piv);
			set { var o = value - offsetMin; size -= o; anchoredPosition += Vector2.Scale(o, Vector2.one - piv); }
		}
		public Vector2 offsetMax
		{
			get => anchoredPosition + Vector2.Scale(size, Vector2.one - piv);
			set { var o = value - offsetMax; size += o; anchoredPosition += Vector2.Scale(o, piv); }
		}
		public void SetSizeWithCurrentAnchors(Axis axis, float s)
		{
			var pr = ParentRect; int i = (int)axis;
			float parentSize = i == 0 ? pr.width : pr.height;
			float span = (i == 0 ? aMax.x - aMin.x : aMax.y - aMin.y) * parentSize;
			if (i == 0) size.x = s - span; else size.y = s - span;
		}
		public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float s)
		{
			int axis = edge == Edge.Top || edge == Edge.Bottom ? 1 : 0;
			bool end = edge == Edge.Top || edge == Edge.Right;
			float a = end ? 1f : 0f;
			if (axis == 0) { aMin.x = a; aMax.x = a; } else { aMin.y = a; aMax.y = a; }
			var sd = size; if (axis == 0) sd.x = s; else sd.y = s; size = sd;
			var ap = anchoredPosition;
			float p = axis == 0 ? piv.x : piv.y;
			float v = end ? -inset - s * (1f - p) : inset + s * p;
			if (axis == 0) ap.x = v; else ap.y = v;
			anchoredPosition = ap;
		}
		/// <summary>
		/// Neither corner method checks its array, so null or fewer than four elements throws here,
		/// unlike Unity, which logs an error and returns without filling it.
		/// </summary>
		public void GetLocalCorners(Vector3[] corners)
		{
			var r = rect;
			corners[0] = new Vector3(r.xMin, r.yMin, 0f); corners[1] = new Vector3(r.xMin, r.yMax, 0f);
			corners[2] = new Vector3(r.xMax, r.yMax, 0f); corners[3] = new Vector3(r.xMax, r.yMin, 0f);
		}
		public void GetWorldCorners(Vector3[] corners) { GetLocalCorners(corners); for (int i = 0; i < 4; i++) corners[i] = TransformPoint(corners[i]); }
		/// <summary>
		/// Empty because rect and anchoredPosition are worked out on each read here, whereas Unity
		/// forces its pending rect transform data to be recalculated.
		/// </summary>
		public void ForceUpdateRectTransforms() { }
		internal override void CopyPoseFrom(Transform s)
		{
			base.CopyPoseFrom(s);
			if (s is RectTransform r) { aMin = r.aMin; aMax = r.aMax; piv = r.piv; size = r.size; }
		}
	}
}
