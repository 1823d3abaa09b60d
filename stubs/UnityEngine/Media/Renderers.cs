// Part of the stand-in for the Unity engine: renderers (Renderer, SpriteRenderer, LineRenderer, ParticleSystemRenderer) and the Material members used; state only, nothing is drawn.
using System;

namespace UnityEngine
{
	public partial class Material
	{
		internal Material() { }
		public Material(Material source) { if (source != null) { objName = source.name; mainTextureOffset = source.mainTextureOffset; } }
		public Vector2 mainTextureOffset { get; set; }
	}

	public class Renderer : Component
	{
		Material m_Shared, m_Own;
		public bool enabled { get; set; } = true;
		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }
		public Material sharedMaterial { get { return m_Own ?? m_Shared; } set { m_Shared = value; m_Own = null; } }
		// Like the engine, reading material gives this renderer its own copy of the shared one.
		public Material material
		{
			get { if (m_Own == null) m_Own = m_Shared != null ? new Material(m_Shared) : new Material { name = "Default-Material (Instance)" }; return m_Own; }
			set { m_Shared = m_Own = value; }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipY { get; set; }
	}

	public class LineRenderer : Renderer
	{
		readonly Vector3[] m_Positions = new Vector3[2];
		public Color startColor { get; set; } = Color.white;
		public Color endColor { get; set; } = Color.white;
		public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
		[Obsolete] public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}

	public class ParticleSystemRenderer : Renderer { }
}
