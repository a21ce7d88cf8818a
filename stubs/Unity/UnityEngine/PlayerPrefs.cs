// Stand-in for Unity's PlayerPrefs: values kept in memory, read from and written to a JSON file (playerprefs.json in the run folder).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> s_Values;
		static string s_Path = "playerprefs.json";

		// Where the values live; setting it drops the values in memory and reads the new file on next use.
		public static string Path { get => s_Path; set { s_Path = value; s_Values = null; } }

		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (s_Values != null) return s_Values;
				try { s_Values = File.Exists(s_Path) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(s_Path)) : null; }
				catch (Exception e) { Debug.LogWarning($"PlayerPrefs: {s_Path} unreadable: {e.Message}"); }
				return s_Values ??= new Dictionary<string, JsonElement>();
			}
		}
		static void Set(string key, object value) => Values[key] = JsonSerializer.SerializeToElement(value);

		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value ?? "");
		public static int GetInt(string key, int defaultValue = 0) =>
			Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out int i) ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) =>
			Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? (float)v.GetDouble() : defaultValue;
		public static string GetString(string key, string defaultValue = "") =>
			Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void DeleteKey(string key) => Values.Remove(key);
		public static void DeleteAll() => Values.Clear();
		/// <summary>
		/// Only this method writes the file; Unity also writes the values by itself when the
		/// application quits.
		/// </summary>
		public static void Save()
		{
			string dir = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(s_Path));
			Directory.CreateDirectory(dir);
			File.WriteAllText(s_Path, JsonSerializer.Serialize(Values, new JsonSerializerOptions { WriteIndented = true }));
		}
	}
}
