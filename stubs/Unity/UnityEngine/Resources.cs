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

		// Text files load as TextAsset. A ScriptableObject comes from "<path>.json": its serialized fields by name
		// (an untyped load finds the class as DeclaredType says). Other assets exist only as files of their own.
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

		// The ScriptableObject class a JSON file holds: named by its "$type" entry, else the one class whose serialized
		// fields include every key of the file.
		static Type DeclaredType(byte[] json)
		{
			try
			{
				using JsonDocument doc = JsonDocument.Parse(json);
				if (doc.RootElement.ValueKind != JsonValueKind.Object) return null;
				Type[] all = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && !a.FullName.StartsWith("System") && !a.FullName.StartsWith("Microsoft"))
					.SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
					.Where(t => typeof(ScriptableObject).IsAssignableFrom(t) && !t.IsAbstract).ToArray();
				if (doc.RootElement.TryGetProperty("$type", out JsonElement named))
					return all.FirstOrDefault(t => t.FullName == named.GetString() || t.Name == named.GetString());
				string[] keys = doc.RootElement.EnumerateObject().Select(p => p.Name).ToArray();
				Type[] fits = all.Where(t => keys.Length > 0 && keys.All(k => Serialized.Fields(t).Any(f => f.Name == k))).ToArray();
				return fits.Length == 1 ? fits[0] : null;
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
		// Every live game object or component of that type, inactive ones too.
		public static T[] FindObjectsOfTypeAll<T>() where T : Object =>
			GameObject.LiveObjects().SelectMany(g => g.m_Components).Concat<Object>(GameObject.LiveObjects()).OfType<T>().Where(o => !o.m_Destroyed).ToArray();
	}
}
