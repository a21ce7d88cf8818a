// The start: the player's input as typed commands (wait, click, call, input, show, dump), run on the main thread.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Host
{
	public static class Commands
	{
		public static string Run(string line)
		{
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				return "";
			try {
				switch (words[0]) {
				case "wait":
					PlayerLoop.Run(float.Parse(words[1]));
					return "waited " + words[1] + " s";
				case "click":
					return Click(Find(string.Join(" ", words.Skip(1))));
				case "call":
					return Call(words[1], words[2], words.Skip(3).ToArray());
				case "input":
					// The path is the longest run of words that names an input; the rest is the text (it may be empty).
					int end = Enumerable.Range(3, Math.Max(0, words.Length - 2)).Reverse().FirstOrDefault(n => Input(string.Join(" ", words.Skip(1).Take(n - 1))) != null, 2);
					UIInput input = Input(string.Join(" ", words.Skip(1).Take(end - 1))) ?? Find(words[1]).GetComponent<UIInput>();
					if (Untappable(input.gameObject) is string off)
						return off;
					input.value = string.Join(" ", words.Skip(end));
					input.Submit();
					PlayerLoop.RunFrame();
					return "typed into " + Path(input.gameObject);
				case "tap":
					return Tap(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
				case "show":
					return Show(string.Join(" ", words.Skip(1)));
				case "dump":
					return K.Debug.Dumper.Dump(Evaluate(words[1]));
				default:
					return "unknown command: " + words[0];
				}
			} catch (Exception e) {
				return "error: " + (e is TargetInvocationException ? e.InnerException : e);
			}
		}

		// A player's tap on the kingdom map where it shows the map coordinate (x, y): the finger goes down and up there.
		static string Tap(float x, float y)
		{
			KingdomGridHandler grid = KingdomGridHandler.Instance;
			if (grid == null || !grid.gameObject.activeInHierarchy)
				return "the kingdom map is not shown";
			Vector3 screen = grid.KingdomCamera.WorldToScreenPoint(grid.transform.TransformPoint(GridHelperClass.Instance.GridToWorld(x, y)));
			if (screen.x < 0 || screen.y < 0 || screen.x > Screen.width || screen.y > Screen.height)
				return "(" + x + ", " + y + ") is not on the screen";
			FingerGestures.Press(screen);
			PlayerLoop.RunFrame();
			FingerGestures.Release(screen);
			PlayerLoop.RunFrame();
			return "tapped the map at (" + x + ", " + y + ")";
		}

		// A player's tap on the object, where a player could tap it.
		public static string Click(GameObject target)
		{
			if (Untappable(target) is string refused)
				return refused;
			UICamera.Notify(target, "OnClick", null);
			PlayerLoop.RunFrame();
			return "clicked " + Path(target);
		}

		// What keeps a player from tapping the object at the path (null: nothing).
		public static string Untappable(string path)
		{
			try {
				return Untappable(Find(path));
			} catch (ArgumentException e) {
				return e.Message;
			}
		}

		// What keeps a player from tapping the object: it is not shown, or its collider or an enabled button of it is off (NGUI
		// delivers the tap to the object's enabled components; a button the client disabled leaves the tap to the others).
		public static string Untappable(GameObject go)
		{
			if (!go.activeInHierarchy)
				return Path(go) + " is not shown";
			if (go.GetComponents<Collider>().Any(c => !c.enabled) || go.GetComponents<UIButton>().Any(b => b.enabled && !b.isEnabled))
				return Path(go) + " is off";
			return null;
		}

		// A live component of the type (a shown one first, else an inactive one), else the type's static Instance.
		public static object Live(Type type)
		{
			foreach (GameObject go in Resources.FindObjectsOfTypeAll<GameObject>().OrderBy(o => !o.activeInHierarchy))
				foreach (Component c in go.GetComponents<Component>())
					if (type.IsInstanceOfType(c))
						return c;
			PropertyInfo property = type.GetProperty("Instance", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
			if (property != null)
				return property.GetValue(null);
			return type.GetField("Instance", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static)?.GetValue(null);
		}

		static string Call(string typeName, string methodName, string[] args)
		{
			Type type = FindType(typeName);
			MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static)
				.Where(m => m.Name == methodName && m.GetParameters().Length >= args.Length
					&& m.GetParameters().Skip(args.Length).All(p => p.IsOptional))
				.OrderBy(m => m.GetParameters().Length).First();
			ParameterInfo[] parameters = method.GetParameters();
			object[] values = new object[parameters.Length];
			for (int i = 0; i < parameters.Length; i++)
				values[i] = i < args.Length ? Convert(args[i], parameters[i].ParameterType) : parameters[i].DefaultValue;
			object target = method.IsStatic ? null : Live(type);
			object result = method.Invoke(target, values);
			if (result is System.Collections.IEnumerator routine)
				((MonoBehaviour)(target as MonoBehaviour ?? Live(typeof(GameManager)))).StartCoroutine(routine);
			PlayerLoop.RunFrame();
			return "called " + typeName + "." + methodName + (result == null || result is System.Collections.IEnumerator ? "" : " = " + result);
		}

		static object Convert(string text, Type type)
		{
			if (type == typeof(string))
				return text;
			if (type.IsEnum)
				return Enum.Parse(type, text, true);
			if (typeof(UnityEngine.Object).IsAssignableFrom(type) || !type.IsPrimitive && type != typeof(decimal))
				return Evaluate(text);
			return System.Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
		}

		// TYPE.member.member... : a static member of TYPE (or the live component of TYPE), then its members.
		public static object Evaluate(string expression)
		{
			string[] parts = expression.Split('.');
			Type type = FindType(parts[0]);
			object value = null;
			for (int i = 1; i < parts.Length; i++) {
				Type owner = value?.GetType() ?? type;
				BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | (value == null ? BindingFlags.Static : BindingFlags.Instance);
				MemberInfo member = owner.GetMember(parts[i], flags | BindingFlags.FlattenHierarchy).FirstOrDefault();
				if (member == null && value == null && Live(type) != null) {
					value = Live(type);
					i--;
					continue;
				}
				if (member == null)
					throw new ArgumentException("no member " + parts[i] + " on " + owner.Name);
				value = member is PropertyInfo p ? p.GetValue(value) : ((FieldInfo)member).GetValue(value);
			}
			return parts.Length == 1 ? Live(type) : value;
		}

		static string Show(string what)
		{
			GameObject go = FindType(what) is Type t ? (Live(t) as Component)?.gameObject : Find(what);
			if (go == null)
				return "nothing at " + what;
			StringBuilder text = new StringBuilder();
			foreach (UILabel label in go.GetComponentsInChildren<UILabel>())
				if (!string.IsNullOrEmpty(label.text))
					text.AppendLine(Path(label.gameObject).Substring(Path(go).Length) + ": " + label.text);
			return text.Length == 0 ? "no labels under " + Path(go) : text.ToString().TrimEnd();
		}

		static UIInput Input(string path)
		{
			GameObject go = GameObject.Find(path) ?? Resources.FindObjectsOfTypeAll<GameObject>().OrderBy(o => !o.activeInHierarchy).FirstOrDefault(o => Path(o).EndsWith(path));
			return go == null ? null : go.GetComponents<UIInput>().FirstOrDefault();
		}

		static GameObject Find(string path)
		{
			// A step NAME#N is the N-th child of that name (rows laid out from one prefab share their name); a * in a name
			// stands for any run of characters (rows named after their data).
			int mark = path.IndexOf('#');
			if (mark > 0) {
				int start = path.LastIndexOf('/', mark) + 1, end = path.IndexOf('/', mark);
				Transform parent = Find(path.Substring(0, start - 1)).transform;
				Regex name = Names(path.Substring(start, mark - start), "^");
				int n = int.Parse(path.Substring(mark + 1, (end < 0 ? path.Length : end) - mark - 1));
				GameObject row = parent.Cast<Transform>().Where(c => name.IsMatch(c.name)).ElementAt(n - 1).gameObject;
				return end < 0 ? row : Below(row.transform, path.Substring(end + 1));
			}
			GameObject go = GameObject.Find(path);
			if (go == null && path.Contains('*'))
				go = Resources.FindObjectsOfTypeAll<GameObject>().Where(o => Names(path, "(^|/)").IsMatch(Path(o))).OrderBy(o => !o.activeInHierarchy).FirstOrDefault();
			if (go == null)
				go = Resources.FindObjectsOfTypeAll<GameObject>().OrderBy(o => !o.activeInHierarchy).FirstOrDefault(o => Path(o).EndsWith(path));
			if (go == null)
				throw new ArgumentException("no object at " + path);
			return go;
		}

		// A pattern for names (or the end of a path) in which * stands for any run of characters within a name.
		static Regex Names(string pattern, string start) => new Regex(start + string.Join("[^/]*", pattern.Split('*').Select(Regex.Escape)) + "$");

		// The object at PATH under the row, a step NAME#N picking the N-th child of that name.
		static GameObject Below(Transform row, string path)
		{
			foreach (string step in path.Split('/')) {
				int mark = step.IndexOf('#');
				Regex name = Names(mark < 0 ? step : step.Substring(0, mark), "^");
				row = row.Cast<Transform>().Where(c => name.IsMatch(c.name)).ElementAtOrDefault(mark < 0 ? 0 : int.Parse(step.Substring(mark + 1)) - 1)
					?? throw new ArgumentException("no object at " + path);
			}
			return row.gameObject;
		}

		static string Path(GameObject go)
		{
			return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
		}

		static Type FindType(string name)
		{
			foreach (Assembly assembly in new[] { typeof(GameManager).Assembly, typeof(GameObject).Assembly })
				if (assembly.GetType(name) is Type type)
					return type;
			return null;
		}
	}
}
