// Part of the stand-in for the Unity engine: placeholder asset classes (media/UI members are added by other partial files).
using System;
using System.Text;

namespace UnityEngine
{
	public partial class Texture : Object { }
	public partial class Texture2D : Texture { }
	public partial class Sprite : Object { }
	public partial class Material : Object { }
	public partial class Shader : Object { }
	public partial class AudioClip : Object { }
	public partial class Font : Object { }

	public partial class TextAsset : Object
	{
		internal byte[] data = new byte[0];
		public TextAsset() { }
		public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
		internal TextAsset(string name, byte[] bytes) { objName = name; data = bytes; }
		public string text
		{
			get
			{
				int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(data, skip, data.Length - skip);
			}
		}
		public byte[] bytes => data;
		public long dataSize => data.Length;
		public override string ToString() => text;
	}
}
