// Part of the stand-in for the Unity engine: Texture/Texture2D members (size, pixels kept in memory, PNG/JPEG size read, PNG written) and Sprite.rect.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, BGRA32 = 14, ETC_RGB4 = 34, ETC2_RGBA8 = 47 }

	public partial class Texture
	{
		public virtual int width { get; set; } = 2;
		public virtual int height { get; set; } = 2;
	}

	public partial class Texture2D
	{
		Color32[] pixels;
		internal Texture2D() : this(2, 2) { }
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		/// <summary>
		/// The textureFormat and mipChain arguments are ignored in this stub. Unity stores the
		/// pixels in the given format and builds mipmaps when mipChain is true.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { Resize(width, height); }

		void Resize(int w, int h) { width = w; height = h; pixels = new Color32[Math.Max(0, w * h)]; }
		/// <summary>
		/// Does nothing in this stub. Unity converts the texture to a compressed format such as DXT
		/// or ETC.
		/// </summary>
		public void Compress(bool highQuality) { }

		// Nothing is drawn, so what is read from the screen is opaque black.
		public void ReadPixels(Rect source, int destX, int destY) { ReadPixels(source, destX, destY, true); }
		/// <summary>
		/// The recalculateMipMaps argument is ignored.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
				{
					int px = destX + x, py = destY + y;
					if (px >= 0 && py >= 0 && px < width && py < height) pixels[py * width + px] = new Color32(0, 0, 0, 255);
				}
		}

		/// <summary>Takes the size from a PNG or JPEG image (its pixels are not decoded); false, and an 8x8 texture, if the data is neither.</summary>
		public bool LoadImage(byte[] data)
		{
			int w, h;
			if (!ImageSize(data, out w, out h)) { Resize(8, 8); return false; }
			Resize(w, h);
			return true;
		}

		static bool ImageSize(byte[] d, out int w, out int h)
		{
			w = h = 0;
			if (d == null || d.Length < 24) return false;
			if (d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
			{
				w = d[16] << 24 | d[17] << 16 | d[18] << 8 | d[19];
				h = d[20] << 24 | d[21] << 16 | d[22] << 8 | d[23];
				return w > 0 && h > 0;
			}
			if (d[0] != 0xFF || d[1] != 0xD8) return false;
			for (int i = 2; i + 9 < d.Length;)
			{
				if (d[i] != 0xFF) return false;
				int marker = d[i + 1], len = d[i + 2] << 8 | d[i + 3];
				if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
				{
					h = d[i + 5] << 8 | d[i + 6];
					w = d[i + 7] << 8 | d[i + 8];
					return w > 0 && h > 0;
				}
				i += 2 + len;
			}
			return false;
		}

		public byte[] EncodeToPNG()
		{
			var ms = new MemoryStream();
			ms.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
			var ihdr = new byte[13];
			Put(ihdr, 0, (uint)width); Put(ihdr, 4, (uint)height);
			ihdr[8] = 8; ihdr[9] = 6;
			Chunk(ms, "IHDR", ihdr);
			var raw = new MemoryStream();
			for (int y = height - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < width; x++) { var c = pixels[y * width + x]; raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a); }
			}
			var z = new MemoryStream();
			using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
			Chunk(ms, "IDAT", z.ToArray());
			Chunk(ms, "IEND", new byte[0]);
			return ms.ToArray();
		}

		static void Put(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
		static void Chunk(Stream s, string type, byte[] data)
		{
			var head = new byte[8];
			Put(head, 0, (uint)data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			s.Write(head, 0, 8); s.Write(data, 0, data.Length);
			uint crc = 0xFFFFFFFFu;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= i < 8 ? head[i] : data[i - 8];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
			}
			var c = new byte[4]; Put(c, 0, ~crc); s.Write(c, 0, 4);
		}
	}

	public partial class Sprite
	{
		/// <summary>
		/// This stub gives a fixed 100 by 100 rect unless it is set internally. In Unity the rect
		/// is the sprite's area on its texture.
		/// </summary>
		public Rect rect { get; internal set; } = new Rect(0f, 0f, 100f, 100f);
	}
}
