// Stand-in for Unity's serialization side: which fields are serialized, Instantiate's copy, and scene placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Serialized
	{
		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// Serialized fields: public or [SerializeField], not [NonSerialized], not static/readonly/delegates, on the type and its script bases.
		internal static FieldInfo[] Fields(Type type)
		{
			if (s_Fields.TryGetValue(type, out FieldInfo[] found)) return found;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				list.AddRange(t.GetFields(All).Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsNotSerialized && !f.IsInitOnly
					&& !typeof(Delegate).IsAssignableFrom(f.FieldType) && !f.IsDefined(typeof(CompilerGeneratedAttribute), false)));
			return s_Fields[type] = list.ToArray();
		}
		internal static bool IsSerializableClass(Type t) => t.IsClass && !t.IsAbstract && t != typeof(string) && !typeof(Object).IsAssignableFrom(t)
			&& t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !t.IsArray && !t.IsGenericType && !(t.Namespace ?? "").StartsWith("System");
		internal static Type ListElement(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
		internal static object New(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
		}
	}

	// Instantiate: a new object tree like the original's; serialized values copied, engine references inside the tree remapped.
	internal static class Cloner
	{
		internal static Object Clone(Object original, Transform parent, bool worldStays, (Vector3 pos, Quaternion rot)? place)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null)
			{
				Object copy = (Object)Serialized.New(original.GetType());
				CopyFields(original, copy, new Dictionary<object, object>(), 0);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject root = Build(srcGo, map);
			root.name = srcGo.name + "(Clone)";
			// A placeholder stands in for a prefab or scene object; it is kept inactive only so its blank scripts don't run.
			if (srcGo.isPlaceholder) root.m_ActiveSelf = true;
			foreach (KeyValuePair<object, object> p in map.ToArray())
				if (p.Key is MonoBehaviour) CopyFields(p.Key, p.Value, map, 0);
				else if (p.Key is Component && !(p.Key is Transform)) CopyProperties(p.Key, p.Value, map);
			if (parent != null) root.transform.SetParent(parent, worldStays);
			if (place.HasValue) { root.transform.position = place.Value.pos; root.transform.rotation = place.Value.rot; }
			// Wake the copy now that every value is in place.
			if (root.activeInHierarchy) Lifecycle.Activated(root);
			return (Object)map[original];
		}

		// Objects and components without values yet; the copy's root is kept inactive until it is complete.
		static GameObject Build(GameObject src, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(src.name) { tag = src.tag, layer = src.layer, isPlaceholder = src.isPlaceholder, m_PlaceholderDepth = src.m_PlaceholderDepth };
			go.m_ActiveSelf = false;
			map[src] = go;
			Transform st = src.transform, t = go.transform;
			map[st] = t;
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			foreach (Component c in src.m_Components)
				if (!(c is Transform) && !c.m_Destroyed)
				{
					Component nc = go.Create(c.GetType());
					if (c is Behaviour b) ((Behaviour)nc).m_Enabled = b.m_Enabled;
					go.m_Components.Add(nc);
					map[c] = nc;
				}
			foreach (Transform ch in st.m_Children.ToArray())
			{
				GameObject child = Build(ch.gameObject, map);
				child.transform.SetParent(t, false);
			}
			go.m_ActiveSelf = src.m_ActiveSelf;
			return go;
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
		{
			foreach (FieldInfo f in Serialized.Fields(src.GetType()))
				if (Copyable(f.FieldType)) f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map, depth));
		}

		// What Unity serializes: values, strings, engine objects, [Serializable] classes, and arrays/lists of them.
		// Anything else (dictionaries, plain classes) keeps the value the copy's constructor gave it.
		static bool Copyable(Type t) => t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || Serialized.IsSerializableClass(t)
			|| (t.IsArray && Copyable(t.GetElementType())) || (Serialized.ListElement(t) is Type el && Copyable(el));

		// Built-in components keep their state in properties.
		static void CopyProperties(object src, object dst, Dictionary<object, object> map)
		{
			foreach (PropertyInfo p in src.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
				if (p.CanRead && p.CanWrite && p.SetMethod.IsPublic && p.GetIndexParameters().Length == 0 && p.DeclaringType != typeof(Component) && p.DeclaringType != typeof(Object))
					p.SetValue(dst, CopyValue(p.GetValue(src), p.PropertyType, map, 0));
		}

		static object CopyValue(object v, Type type, Dictionary<object, object> map, int depth)
		{
			if (v == null || type.IsPrimitive || type.IsEnum || v is string) return v;
			if (v is Object o) return map.TryGetValue(o, out object m) ? m : (Object.IsNull(o) ? null : o);
			if (v is Array arr && type.IsArray)
			{
				Array na = Array.CreateInstance(type.GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++) na.SetValue(CopyValue(arr.GetValue(i), type.GetElementType(), map, depth), i);
				return na;
			}
			if (Serialized.ListElement(type) is Type el && v is IList list)
			{
				IList nl = (IList)Activator.CreateInstance(type);
				foreach (object e in list) nl.Add(CopyValue(e, el, map, depth));
				return nl;
			}
			if (depth < 8 && Serialized.IsSerializableClass(v.GetType()))
			{
				object copy = Serialized.New(v.GetType());
				CopyFields(v, copy, map, depth + 1);
				return copy;
			}
			return type.IsValueType ? v : null;
		}
	}

	// Scene placeholders: a component's null serialized engine references get blank objects, as a loaded scene would have filled them.
	internal static class Placeholders
	{
		static bool Enabled => PlayerLoop.PlaceholdersEnabled;
		const int MaxDepth = 8;

		internal static void Fill(Component c)
		{
			if (!Enabled) return;
			int depth = c.gameObject.isPlaceholder ? c.gameObject.m_PlaceholderDepth : 0;
			if (depth < MaxDepth) FillFields(c, c.gameObject.transform, depth + 1);
		}

		static void FillFields(object target, Transform parent, int depth)
		{
			foreach (FieldInfo f in Serialized.Fields(target.GetType()))
			{
				object v = f.GetValue(target);
				Type t = f.FieldType;
				if (t.IsArray)
				{
					Type el = t.GetElementType();
					if (v == null) f.SetValue(target, Array.CreateInstance(el, 0));
					else for (int i = 0; i < ((Array)v).Length; i++)
						if (((Array)v).GetValue(i) == null) ((Array)v).SetValue(Make(el, f.Name + " " + i, parent, depth), i);
				}
				else if (Serialized.ListElement(t) != null) { if (v == null) f.SetValue(target, Activator.CreateInstance(t)); }
				else if ((v == null || (v is Object o && Object.IsNull(o))) && t != target.GetType()) f.SetValue(target, Make(t, f.Name, parent, depth));
			}
		}

		// A blank value of that type: an inactive object (with the component) under parent, a blank asset, or a filled [Serializable] class.
		static object Make(Type t, string name, Transform parent, int depth)
		{
			if (t.IsAbstract || t.IsInterface) return null;
			if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
			{
				GameObject go = new GameObject(name) { isPlaceholder = true, m_PlaceholderDepth = depth };
				go.m_ActiveSelf = PlayerLoop.PlaceholderActive(t);
				go.transform.SetParent(parent, false);
				return t == typeof(GameObject) ? go : (object)go.AddComponent(t);
			}
			if (typeof(ScriptableObject).IsAssignableFrom(t)) return ScriptableObject.CreateInstance(t);
			if (typeof(Object).IsAssignableFrom(t)) { Object a = (Object)Serialized.New(t); a.name = name; return a; }
			if (!Serialized.IsSerializableClass(t)) return null;
			object obj = Serialized.New(t);
			if (depth < MaxDepth) FillFields(obj, parent, depth + 1);
			return obj;
		}

		// A loaded scene holds only what it references: placeholders that no serialized field of the scene's objects
		// reaches any longer (their field was pointed at a real object) are destroyed, so no blank twin stays behind.
		internal static void Sweep()
		{
			HashSet<GameObject> kept = new HashSet<GameObject>();
			Stack<GameObject> todo = new Stack<GameObject>(GameObject.LiveObjects().Where(g => !g.isPlaceholder && !g.m_Destroyed));
			while (todo.Count > 0)
			{
				GameObject go = todo.Pop();
				if (!kept.Add(go)) continue;
				if (go.transform.parent != null) todo.Push(go.transform.parent.gameObject);
				foreach (Component c in go.m_Components)
					if (c is MonoBehaviour) Reach(c, todo, 0);
			}
			foreach (GameObject g in GameObject.LiveObjects())
				if (g.isPlaceholder && !g.m_Destroyed && !kept.Contains(g) && (g.transform.parent == null || kept.Contains(g.transform.parent.gameObject)))
					g.DestroyNow();
		}

		static void Reach(object value, Stack<GameObject> todo, int depth)
		{
			if (value is Object o) { if (!Object.IsNull(o) && (o as GameObject ?? (o as Component)?.gameObject) is GameObject g) todo.Push(g); }
			if (value is Component && depth > 0 || value == null || depth > MaxDepth) return;
			if (value is IList list) { foreach (object e in list) Reach(e, todo, depth + 1); return; }
			if (!(value is Object) && !Serialized.IsSerializableClass(value.GetType())) return;
			foreach (FieldInfo f in Serialized.Fields(value.GetType()))
				if (!f.FieldType.IsValueType && f.FieldType != typeof(string)) Reach(f.GetValue(value), todo, depth + 1);
		}

		// A placeholder asked for a component it lacks gets a blank one, wired one level deep as a prefab's would be.
		internal static Component AddMissing(GameObject go, Type t)
		{
			if (!Enabled || !go.isPlaceholder || go.m_Destroyed || t.IsAbstract || t.IsInterface || !typeof(Component).IsAssignableFrom(t)) return null;
			go.m_PlaceholderDepth = Math.Min(go.m_PlaceholderDepth, MaxDepth - 1);
			return go.AddComponent(t);
		}
	}
}
