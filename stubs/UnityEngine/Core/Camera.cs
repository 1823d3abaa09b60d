// Part of the stand-in for the Unity engine: Camera (plain orthographic screen/world mapping with Screen size).
using System;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Defaults to orthographic here, whereas a new Unity camera is perspective.
	/// </summary>
	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

	public partial class Camera : Behaviour
	{
		public bool orthographic { get; set; } = true;
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public int pixelWidth => Math.Max(1, (int)(Screen.width * rect.width));
		public int pixelHeight => Math.Max(1, (int)(Screen.height * rect.height));
		public Rect pixelRect { get => new Rect(Screen.width * rect.x, Screen.height * rect.y, pixelWidth, pixelHeight); set => rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
		float? aspectSet;
		public float aspect { get => aspectSet ?? (float)pixelWidth / pixelHeight; set => aspectSet = value; }
		public void ResetAspect() => aspectSet = null;

		/// <summary>
		/// Falls back to any enabled camera when none is tagged MainCamera; Unity then gives null.
		/// </summary>
		public static Camera main => Lifecycle.FindObjects(typeof(Camera), false).Cast<Camera>().Where(c => c.enabled)
			.OrderBy(c => c.CompareTag("MainCamera") ? 0 : 1).FirstOrDefault();
		public static Camera current => main;
		public static Camera[] allCameras => Lifecycle.FindObjects(typeof(Camera), false).Cast<Camera>().Where(c => c.enabled).ToArray();
		public static int allCamerasCount => allCameras.Length;

		// world units per screen pixel (half the view height is orthographicSize)
		float UnitsPerPixel => 2f * orthographicSize / pixelHeight;
		/// <summary>
		/// Always maps orthographically from orthographicSize, even with orthographic false, where
		/// Unity projects through fieldOfView.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			var pr = pixelRect; float u = UnitsPerPixel; var c = transform.position;
			return new Vector3(c.x + (p.x - pr.x - pr.width / 2f) * u, c.y + (p.y - pr.y - pr.height / 2f) * u, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			var pr = pixelRect; float u = UnitsPerPixel; var c = transform.position;
			return new Vector3((w.x - c.x) / u + pr.x + pr.width / 2f, (w.y - c.y) / u + pr.y + pr.height / 2f, w.z - c.z);
		}
		public Vector3 ViewportToScreenPoint(Vector3 v) { var pr = pixelRect; return new Vector3(pr.x + v.x * pr.width, pr.y + v.y * pr.height, v.z); }
		public Vector3 ScreenToViewportPoint(Vector3 p) { var pr = pixelRect; return new Vector3((p.x - pr.x) / pr.width, (p.y - pr.y) / pr.height, p.z); }
		public Vector3 ViewportToWorldPoint(Vector3 v) => ScreenToWorldPoint(ViewportToScreenPoint(v));
		public Vector3 WorldToViewportPoint(Vector3 w) => ScreenToViewportPoint(WorldToScreenPoint(w));
		public Ray ScreenPointToRay(Vector3 p) { var w = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)); return new Ray(w, transform.forward); }
		public Ray ViewportPointToRay(Vector3 v) => ScreenPointToRay(ViewportToScreenPoint(v));
		/// <summary>
		/// Draws nothing, unlike Unity, which renders the camera at once.
		/// </summary>
		public void Render() { }
	}
}
