// Stand-in for Unity's Object: names, null semantics of destroyed objects, Destroy, Instantiate (deep copy), Find.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{

	public class Object
	{
		static int s_NextId;
		internal readonly int m_Id = ++s_NextId;
		internal bool m_Destroyed, m_DestroyQueued;
		string m_Name = "";

		public virtual string name { get => m_Name; set => m_Name = value ?? ""; }
		public override string ToString() => IsNull(this) ? "null" : $"{name} ({GetType().FullName})";
		public override bool Equals(object o) => o is Object other ? this == other : o == null && IsNull(this);
		public override int GetHashCode() => m_Id;

		internal static bool IsNull(Object o) => (object)o == null || o.m_Destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);

		// Destroy happens at the end of the frame (or after t seconds); DestroyImmediate at once.
		public static void Destroy(Object obj, float t = 0)
		{
			if (IsNull(obj) || obj.m_DestroyQueued) return;
			obj.m_DestroyQueued = t <= 0;
			PlayerLoop.QueueDestroy(obj, t);
		}
		/// <summary>
		/// allowDestroyingAssets is ignored in this stub; Unity refuses to destroy an asset unless
		/// it is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets = false)
		{
			if (IsNull(obj)) return;
			obj.DestroyNow();
		}
		internal virtual void DestroyNow() { m_Destroyed = true; }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.m_DontDestroy = true;
		}

		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		// Live objects of that type on active game objects; the array's element type is the asked type, as in Unity.
		public static Object[] FindObjectsOfType(Type type)
		{
			GameObject[] live = GameObject.LiveObjects().Where(g => g.activeInHierarchy).ToArray();
			Object[] found = live.SelectMany(g => g.m_Components).Concat<Object>(live).Where(o => type.IsInstanceOfType(o) && !o.m_Destroyed).ToArray();
			Object[] result = (Object[])Array.CreateInstance(type, found.Length);
			Array.Copy(found, result, found.Length);
			return result;
		}
		public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();

		public static Object Instantiate(Object original) => Cloner.Clone(original, null, false, null);
		public static Object Instantiate(Object original, Transform parent) => Cloner.Clone(original, parent, false, null);
		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) => Cloner.Clone(original, parent, instantiateInWorldSpace, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, null, true, (position, rotation));
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Cloner.Clone(original, parent, true, (position, rotation));
		public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, false, null);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, false, null);
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Cloner.Clone(original, parent, worldPositionStays, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Clone(original, null, true, (position, rotation));
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, true, (position, rotation));

	}
}
