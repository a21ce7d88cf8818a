// Stand-in for Unity's GameObject: components, activation with life-cycle messages, tags, Find, SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		static readonly HashSet<GameObject> s_Live = new HashSet<GameObject>();
		[ThreadStatic] internal static GameObject s_Adding;

		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true, m_DontDestroy, m_Dying;
		// Set on blank objects made by the scene-placeholder filler; depth = how deep in the filling it was made.
		internal bool isPlaceholder;
		internal int m_PlaceholderDepth;
		readonly Transform m_Transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			m_Transform = (Transform)Create(typeof(Transform));
			m_Components.Add(m_Transform);
			s_Live.Add(this);
			foreach (Type t in components) AddComponent(t);
		}

		internal static IEnumerable<GameObject> LiveObjects() => s_Live.ToArray();
		internal static void ClearRegistry() => s_Live.Clear();

		public Transform transform => m_Transform;
		public GameObject gameObject => this;
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf => m_ActiveSelf;
		public bool activeInHierarchy => !m_Dying && m_ActiveSelf && (m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy);
		public bool CompareTag(string t) => tag == t;

		public void SetActive(bool value)
		{
			if (m_Destroyed || value == m_ActiveSelf) return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			bool now = activeInHierarchy;
			if (now && !was) Lifecycle.Activated(this);
			else if (was && !now) Lifecycle.Deactivated(this);
		}

		// ---- components
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			if (m_Destroyed || type == null || type.IsAbstract || !typeof(Component).IsAssignableFrom(type)) return null;
			if (type == typeof(Transform)) return m_Transform;
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type req in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (req != null && GetComponent(req) == null) AddComponent(req);
			Component c = Create(type);
			m_Components.Add(c);
			Placeholders.Fill(c);
			if (c is MonoBehaviour mb && activeInHierarchy) Lifecycle.Wake(mb);
			return c;
		}
		internal Component Create(Type type)
		{
			GameObject prev = s_Adding;
			s_Adding = this;
			try { return (Component)Activator.CreateInstance(type, true); }
			finally { s_Adding = prev; }
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
			// When nothing matches, this returns whatever Placeholders.AddMissing gives, where
			// Unity returns null.
			return Placeholders.AddMissing(this, type);
		}
		public Component GetComponent(string type) => m_Components.FirstOrDefault(c => c.GetType().Name == type && !c.m_Destroyed);
		public T[] GetComponents<T>() => m_Components.Where(c => !c.m_Destroyed).OfType<T>().ToArray();
		public Component[] GetComponents(Type type) => m_Components.Where(c => type.IsInstanceOfType(c) && !c.m_Destroyed).ToArray();

		// Depth-first over this object and its children (inactive ones only when asked).
		internal IEnumerable<GameObject> Subtree(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (Transform ch in m_Transform.m_Children.ToArray())
				foreach (GameObject g in ch.gameObject.Subtree(includeInactive)) yield return g;
		}
		public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
		public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
		public Component GetComponentInChildren(Type type, bool includeInactive = false)
		{
			Component found = Subtree(includeInactive).SelectMany(g => g.m_Components).FirstOrDefault(c => type.IsInstanceOfType(c) && !c.m_Destroyed);
			return found ?? Placeholders.AddMissing(this, type);
		}
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			T[] all = Subtree(includeInactive).SelectMany(g => g.m_Components).Where(c => !c.m_Destroyed).OfType<T>().ToArray();
			// An empty result is replaced by a placeholder from Placeholders.AddMissing when one
			// of type T comes back, where Unity returns an empty array.
			return all.Length == 0 && Placeholders.AddMissing(this, typeof(T)) is T added ? new[] { added } : all;
		}
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) =>
			Subtree(includeInactive).SelectMany(g => g.m_Components).Where(c => type.IsInstanceOfType(c) && !c.m_Destroyed).ToArray();
		IEnumerable<GameObject> Ancestry(bool includeInactive)
		{
			for (Transform t = m_Transform; t != null; t = t.parent)
				if (includeInactive || t.gameObject.activeInHierarchy) yield return t.gameObject;
		}
		public T GetComponentInParent<T>() => Ancestry(false).SelectMany(g => g.m_Components).Where(c => !c.m_Destroyed).OfType<T>().FirstOrDefault();
		public T[] GetComponentsInParent<T>(bool includeInactive = false) => Ancestry(includeInactive).SelectMany(g => g.m_Components).Where(c => !c.m_Destroyed).OfType<T>().ToArray();

		// ---- messages
		public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool any = false;
			foreach (Component c in m_Components.ToArray())
				if (c is MonoBehaviour mb && !mb.m_Destroyed) any |= Lifecycle.Message(mb, methodName, value);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError($"SendMessage {methodName} has no receiver!");
		}
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			// The options argument is ignored and no error is logged for a missing receiver,
			// unlike Unity with RequireReceiver.
			foreach (GameObject g in Subtree(false).ToArray()) g.SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
		}
		public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, options);

		// ---- finding
		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			bool rooted = name[0] == '/';
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject g in s_Live)
			{
				if (g.m_Destroyed || g.name != parts[0] || !g.activeInHierarchy || (rooted && g.transform.parent != null)) continue;
				if (parts.Length == 1) return g;
				Transform t = g.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
		/// <summary>
		/// An undefined tag simply matches nothing here, unlike Unity, which throws for a tag that
		/// is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => s_Live.FirstOrDefault(g => !g.m_Destroyed && g.tag == tag && g.activeInHierarchy);
		public static GameObject[] FindGameObjectsWithTag(string tag) => s_Live.Where(g => !g.m_Destroyed && g.tag == tag && g.activeInHierarchy).ToArray();

		internal override void DestroyNow()
		{
			if (m_Dying) return;
			bool was = activeInHierarchy;
			m_Dying = true;
			if (was) Lifecycle.Deactivated(this);
			foreach (Transform ch in m_Transform.m_Children.ToArray()) ch.gameObject.DestroyNow();
			// Leaves its parent while its transform still counts as alive (a removed transform equals null).
			m_Transform.SetParent(null, false);
			foreach (Component c in m_Components.ToArray()) c.Remove();
			m_Destroyed = true;
			s_Live.Remove(this);
		}
	}
}
