// Stand-in for SecurePlayerPrefs (SecPlayerPrefs): values kept in PlayerPrefs under their own key space, no encryption.
using System.Globalization;
using UnityEngine;

namespace SecPlayerPrefs
{
	public static class SecurePlayerPrefs
	{
		const string Prefix = "secure.";

		public static bool HasKey(string key) => PlayerPrefs.HasKey(Prefix + key);
		public static void DeleteKey(string key) => PlayerPrefs.DeleteKey(Prefix + key);
		public static void Save() => PlayerPrefs.Save();

		public static void SetString(string key, string value) => PlayerPrefs.SetString(Prefix + key, value);
		public static string GetString(string key) => PlayerPrefs.GetString(Prefix + key, "");
		public static void SetInt(string key, int value) => SetString(key, value.ToString(CultureInfo.InvariantCulture));
		public static int GetInt(string key) => int.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : 0;
		public static void SetFloat(string key, float value) => SetString(key, value.ToString("R", CultureInfo.InvariantCulture));
		public static float GetFloat(string key) => float.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : 0;
		public static void SetBool(string key, bool value) => SetInt(key, value ? 1 : 0);
		public static bool GetBool(string key) => GetInt(key) != 0;
	}
}
