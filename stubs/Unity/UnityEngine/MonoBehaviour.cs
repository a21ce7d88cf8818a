// Stand-in for Unity's MonoBehaviour and its message life cycle (Awake/OnEnable/Start/Update/OnDisable/OnDestroy by reflection).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_OnEnableCalled, m_Started;

		public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Lifecycle.Find(GetType(), methodName, value != null ? 1 : 0) ?? Lifecycle.Find(GetType(), methodName, 1);
			if (m == null) { Debug.LogError($"Coroutine '{methodName}' couldn't be started!"); return null; }
			object[] args = m.GetParameters().Length == 1 ? new[] { value } : null;
			return Coroutines.Start(this, m.Invoke(this, args) as IEnumerator, methodName);
		}
		public void StopCoroutine(IEnumerator routine) => Coroutines.Stop(this, c => c.m_Root == routine);
		public void StopCoroutine(Coroutine routine) => Coroutines.Stop(this, c => c == routine);
		public void StopCoroutine(string methodName) => Coroutines.Stop(this, c => c.m_Method == methodName);
		public void StopAllCoroutines() => Coroutines.Stop(this, c => true);

		public void Invoke(string methodName, float time) => Invokes.Add(this, methodName, time, -1);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Invokes.Add(this, methodName, time, repeatRate);
		public void CancelInvoke() => Invokes.Cancel(this, null);
		public void CancelInvoke(string methodName) => Invokes.Cancel(this, methodName);
		public bool IsInvoking() => Invokes.IsInvoking(this, null);
		public bool IsInvoking(string methodName) => Invokes.IsInvoking(this, methodName);

	}

	// Sends the engine messages. Every call catches and logs what the script throws, as Unity does.
	internal static class Lifecycle
	{
		static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// A method of that name and parameter count, declared on the script type or its bases (any access).
		internal static MethodInfo Find(Type type, string name, int parameters)
		{
			if (s_Methods.TryGetValue((type, name, parameters), out MethodInfo found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				found = t.GetMethods(All).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters && !m.IsGenericMethodDefinition);
			return s_Methods[(type, name, parameters)] = found;
		}

		internal static bool Call(MonoBehaviour mb, string name) => Call(mb, Find(mb.GetType(), name, 0), null);
		internal static bool Call(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			if (m == null) return false;
			try
			{
				// Any message or invoked method that returns an IEnumerator is started as a
				// coroutine here, Update and Awake included. Unity starts only the messages it
				// allows to be coroutines, such as Start, and reports an error for Update.
				if (m.Invoke(mb, args) is IEnumerator routine && !mb.m_Destroyed) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, mb); }
			catch (Exception e) { Debug.LogException(e, mb); }
			return true;
		}

		// SendMessage: a one-parameter method takes the value, else a parameterless one.
		internal static bool Message(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m1 = Find(mb.GetType(), name, 1);
			if (m1 != null && (value == null || m1.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
				return Call(mb, m1, new[] { value ?? DefaultOf(m1.GetParameters()[0].ParameterType) });
			MethodInfo m0 = Find(mb.GetType(), name, 0);
			return m0 != null ? Call(mb, m0, null) : m1 != null && Call(mb, m1, new[] { DefaultOf(m1.GetParameters()[0].ParameterType) });
		}
		static object DefaultOf(Type t) => t.IsValueType ? Activator.CreateInstance(t) : null;

		internal static void Wake(MonoBehaviour mb)
		{
			if (mb.m_Awoken || mb.m_Destroyed) return;
			mb.m_Awoken = true;
			Call(mb, "Awake");
			if (mb.enabled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy) Enable(mb);
		}
		internal static void Enable(MonoBehaviour mb)
		{
			if (mb.m_OnEnableCalled) return;
			mb.m_OnEnableCalled = true;
			PlayerLoop.s_Active.Add(mb);
			if (!mb.m_Started) PlayerLoop.s_StartPending.Add(mb);
			Call(mb, "OnEnable");
		}
		internal static void Disable(MonoBehaviour mb)
		{
			if (!mb.m_OnEnableCalled) return;
			mb.m_OnEnableCalled = false;
			PlayerLoop.s_Active.Remove(mb);
			Call(mb, "OnDisable");
		}
		internal static void Destroyed(MonoBehaviour mb)
		{
			Disable(mb);
			Coroutines.Stop(mb, c => true);
			Invokes.Cancel(mb, null);
			if (mb.m_Awoken) Call(mb, "OnDestroy");
		}

		// The object became active in the hierarchy: wake or enable its scripts, parents before children.
		internal static void Activated(GameObject go)
		{
			foreach (GameObject g in go.Subtree(true).ToArray())
				foreach (Component c in g.m_Components.ToArray())
					if (c is MonoBehaviour mb && !mb.m_Destroyed && g.activeInHierarchy)
					{
						if (!mb.m_Awoken) Wake(mb);
						else if (mb.enabled) Enable(mb);
					}
		}
		// The object left the hierarchy's active part: disable its scripts and stop their coroutines.
		internal static void Deactivated(GameObject go)
		{
			foreach (GameObject g in go.Subtree(true).ToArray())
				foreach (Component c in g.m_Components.ToArray())
					if (c is MonoBehaviour mb && !g.activeInHierarchy)
					{
						Coroutines.Stop(mb, co => true);
						Disable(mb);
					}
		}
	}
}
