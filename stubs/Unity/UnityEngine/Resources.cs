// Stand-in for Unity's Resources and AsyncOperation: assets read from files under <AppContext.BaseDirectory>/Resources.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; } = true;
		public float progress => isDone ? 1 : 0;
	}

	public class ResourceRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	public static class Resources
	{
		static readonly string[] s_TextExtensions = { ".json", ".txt", ".bytes", ".xml", ".csv" };
		static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

		// Text files load as TextAsset. A ScriptableObject comes from "<path>.json": its serialized fields by name;
		// an untyped load finds the class from the file's "$type" entry. Other assets exist only as files of their own.
		public static Object Load(string path, Type type)
		{
			string file = s_TextExtensions.Select(e => Path.Combine(Root, path + e)).FirstOrDefault(File.Exists);
			if (file == null) return LoadImage(path, type);
			byte[] bytes = File.ReadAllBytes(file);
			Type soType = typeof(ScriptableObject).IsAssignableFrom(type) ? type : file.EndsWith(".json") ? DeclaredType(bytes) : null;
			Object asset = soType != null && type.IsAssignableFrom(soType) ? FromJson(soType, bytes) : new TextAsset(bytes);
			if (asset != null) asset.name = Path.GetFileName(path);
			return asset != null && type.IsInstanceOfType(asset) ? asset : null;
		}

		static Object LoadImage(string path, Type type)
		{
			if (!type.IsAssignableFrom(typeof(Texture2D))) return null;
			string file = new[] { ".png", ".jpg" }.Select(e => Path.Combine(Root, path + e)).FirstOrDefault(File.Exists);
			if (file == null) return null;
			Texture2D tex = new Texture2D(2, 2) { name = Path.GetFileName(path) };
			tex.LoadImage(File.ReadAllBytes(file));
			return tex;
		}

		static Type DeclaredType(byte[] json)
		{
			try
			{
				using JsonDocument doc = JsonDocument.Parse(json);
				if (doc.RootElement.ValueKind != JsonValueKind.Object || !doc.RootElement.TryGetProperty("$type", out JsonElement t)) return null;
				string name = t.GetString();
				return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(x => x != null && typeof(ScriptableObject).IsAssignableFrom(x));
			}
			catch (JsonException) { return null; }
		}

		static Object FromJson(Type type, byte[] json)
		{
			ScriptableObject so = ScriptableObject.CreateInstance(type);
			using JsonDocument doc = JsonDocument.Parse(json);
			foreach (FieldInfo f in Serialized.Fields(type))
				if (doc.RootElement.TryGetProperty(f.Name, out JsonElement v))
				{
					try { f.SetValue(so, v.Deserialize(f.FieldType, new JsonSerializerOptions { IncludeFields = true })); }
					catch (Exception e) { Debug.LogWarning($"Resources: {type.Name}.{f.Name}: {e.Message}"); }
				}
			return so;
		}

		public static ResourceRequest LoadAsync(string path, Type type) => new ResourceRequest { asset = Load(path, type) };
		public static ResourceRequest LoadAsync(string path) => LoadAsync(path, typeof(Object));
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
	}
}
