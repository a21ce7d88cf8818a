// Stand-in for I2 Localization's LocalizationManager (I2.Loc): languages and terms read from Resources/I2Languages.json; an unknown term answers the term itself.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using ArabicSupport;
using UnityEngine;

namespace I2.Loc
{
	public static class LocalizationManager
	{
		// File under Resources/: {"languages":[{"name":"English","code":"en"},…],"terms":{"Term":["text in 1st language",…]}}
		public static string TermFile = "I2Languages";
		const string PrefsKey = "I2 Language";

		static List<(string name, string code)> s_Languages;
		static Dictionary<string, string[]> s_Terms;
		static string s_Current;

		static void Load()
		{
			if (s_Languages != null) return;
			s_Languages = new List<(string, string)>();
			s_Terms = new Dictionary<string, string[]>();
			TextAsset asset = Resources.Load(TermFile, typeof(TextAsset)) as TextAsset;
			if (asset == null) { Debug.LogWarning("I2 Localization: no " + TermFile + " in Resources"); return; }
			using (JsonDocument doc = JsonDocument.Parse(asset.text))
			{
				foreach (JsonElement l in doc.RootElement.GetProperty("languages").EnumerateArray())
					s_Languages.Add((l.GetProperty("name").GetString(), l.GetProperty("code").GetString()));
				foreach (JsonProperty t in doc.RootElement.GetProperty("terms").EnumerateObject())
					s_Terms[t.Name] = t.Value.EnumerateArray().Select(v => v.GetString()).ToArray();
			}
			string saved = PlayerPrefs.GetString(PrefsKey, "");
			s_Current = HasLanguage(saved) ? saved : s_Languages.Select(l => l.name).FirstOrDefault() ?? "";
		}

		public static string CurrentLanguage
		{
			get { Load(); return s_Current; }
			set
			{
				Load();
				if (!HasLanguage(value) || value == s_Current) return;
				s_Current = value;
				PlayerPrefs.SetString(PrefsKey, value);
			}
		}
		public static string CurrentLanguageCode => GetLanguageCode(CurrentLanguage);
		public static bool IsRight2Left => IsRTL(CurrentLanguageCode);

		/// <summary>
		/// SkipDisabled is ignored here, as the JSON has no disabled flag; I2 Localization leaves
		/// disabled languages out when it is true.
		/// </summary>
		public static List<string> GetAllLanguages(bool SkipDisabled = true) { Load(); return s_Languages.Select(l => l.name).ToList(); }
		public static bool HasLanguage(string Language) { Load(); return s_Languages.Any(l => l.name == Language); }
		public static string GetLanguageCode(string Language) { Load(); return s_Languages.FirstOrDefault(l => l.name == Language).code ?? ""; }
		public static bool IsRTL(string Code) => Code == "ar" || Code == "he" || Code == "fa" || Code == "ur";

		public static string GetTermTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true)
		{
			Load();
			string text = Term;
			int index = s_Languages.FindIndex(l => l.name == s_Current);
			if (Term != null && index >= 0 && s_Terms.TryGetValue(Term, out string[] texts) && index < texts.Length && !string.IsNullOrEmpty(texts[index]))
				text = texts[index];
			return FixForRTL && IsRight2Left ? ApplyRTLfix(text, maxLineLengthForRTL, ignoreRTLnumbers) : text;
		}

		public static string ApplyRTLfix(string line) => ApplyRTLfix(line, 0, true);
		/// <summary>
		/// maxCharacters and ignoreNumbers are ignored in this stub; I2 Localization uses them to
		/// wrap long right-to-left lines and to keep numbers in order.
		/// </summary>
		public static string ApplyRTLfix(string line, int maxCharacters, bool ignoreNumbers = true) => ArabicFixer.Fix(line);
	}
}
