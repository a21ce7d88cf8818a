// Stand-in for Unity's asset types (textures, sprites, materials, fonts, audio clips, text assets, ScriptableObject): blank data holders.
using System;
using System.Text;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = (ScriptableObject)Serialized.New(type);
			so.name = "";
			return so;
		}
		public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
	}

	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;
		public TextAsset() : this("") { }
		public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }
		internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
		public string text => Encoding.UTF8.GetString(m_Bytes);
		public byte[] bytes => m_Bytes;
		public override string ToString() => text;
	}

	public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		internal byte[] m_Data;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		/// <summary>
		/// The format and mipChain arguments are ignored in this stub, while Unity uses them to
		/// allocate the texture.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
		internal Texture2D() { }
		// Keeps the encoded bytes; the size is read from a PNG header when there is one.
		public bool LoadImage(byte[] data)
		{
			// Any non-empty array is accepted, and non-PNG data leaves the size unchanged; Unity
			// decodes PNG or JPG, sizes the texture from it and returns false for data it cannot
			// decode.
			if (data == null || data.Length == 0) return false;
			m_Data = data;
			if (data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
				height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			}
			return true;
		}
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; } = 100;
		public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100) =>
			new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit };
	}

	public sealed class Shader : Object
	{
		/// <summary>
		/// Empty in this stub, while Unity prewarms the shaders loaded so far.
		/// </summary>
		public static void WarmupAllShaders() { }
	}

	public class Material : Object
	{
		public Material() { }
		public Material(Material source)
		{
			name = source.name; mainTexture = source.mainTexture; color = source.color; renderQueue = source.renderQueue;
			mainTextureScale = source.mainTextureScale; mainTextureOffset = source.mainTextureOffset;
		}
		public Texture mainTexture { get; set; }
		public Color color { get; set; } = Color.white;
		public int renderQueue { get; set; } = 3000;
		public Vector2 mainTextureScale { get; set; } = Vector2.one;
		public Vector2 mainTextureOffset { get; set; }
	}

	public sealed class Font : Object { }
	public sealed class AudioClip : Object { public float length { get; set; } }
	public class RuntimeAnimatorController : Object { }
}
