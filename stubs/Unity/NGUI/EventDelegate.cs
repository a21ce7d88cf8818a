// Replacement for NGUI's EventDelegate: keeps the values and does the work without drawing.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// A call kept in a list (button clicks, toggle changes, tween ends): either a plain callback or a
/// method name on a target behaviour, called by reflection with the values in <see cref="parameters"/>.
/// </summary>
[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	public class Parameter
	{
		public object value;

		public Parameter () { }
		public Parameter (object val) { value = val; }
	}

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	Callback mCallback;
	MethodInfo mMethod;
	Parameter[] mParameters;

	public EventDelegate (Callback call) { mCallback = call; }
	public EventDelegate (MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

	/// <summary>One entry per parameter of the target method, created from its signature.</summary>
	public Parameter[] parameters
	{
		get
		{
			if (mParameters == null)
			{
				MethodInfo mi = Method;
				ParameterInfo[] infos = mi != null ? mi.GetParameters() : new ParameterInfo[0];
				mParameters = new Parameter[infos.Length];
				for (int i = 0; i < infos.Length; ++i)
					mParameters[i] = new Parameter();
			}
			return mParameters;
		}
	}

	MethodInfo Method
	{
		get
		{
			if (mMethod == null && mTarget != null && !string.IsNullOrEmpty(mMethodName))
			{
				for (Type t = mTarget.GetType(); t != null && mMethod == null; t = t.BaseType)
				{
					foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (mi.Name == mMethodName) { mMethod = mi; break; }
				}
			}
			return mMethod;
		}
	}

	/// <summary>Calls the callback or the target method; false when there is nothing to call.</summary>
	public bool Execute ()
	{
		if (mCallback != null) { mCallback(); return true; }
		if (mTarget == null) return false;
		MethodInfo mi = Method;
		if (mi == null) { Debug.LogError("Could not find method '" + mMethodName + "' on " + mTarget.GetType()); return false; }
		Parameter[] ps = parameters;
		object[] args = null;
		if (ps.Length > 0)
		{
			args = new object[ps.Length];
			for (int i = 0; i < ps.Length; ++i) args[i] = ps[i] != null ? ps[i].value : null;
		}
		try { mi.Invoke(mi.IsStatic ? null : mTarget, args); }
		catch (TargetInvocationException ex) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw(); }
		return true;
	}

	bool Matches (Callback call)
	{
		return mCallback != null && mCallback.Equals(call);
	}

	/// <summary>Runs every delegate of the list in order (the list may change while it runs).</summary>
	public static void Execute (List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del != null)
			{
				del.Execute();
				if (i >= list.Count) break;
				if (list[i] != del) continue;
			}
			++i;
		}
	}

	public static EventDelegate Set (List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		EventDelegate del = new EventDelegate(callback);
		list.Clear();
		list.Add(del);
		return del;
	}

	public static void Set (List<EventDelegate> list, EventDelegate del)
	{
		if (list == null) return;
		list.Clear();
		list.Add(del);
	}

	/// <summary>Adds the callback unless the list already has it.</summary>
	public static EventDelegate Add (List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		foreach (EventDelegate d in list)
			if (d != null && d.Matches(callback)) return d;
		EventDelegate del = new EventDelegate(callback);
		list.Add(del);
		return del;
	}

	public static void Add (List<EventDelegate> list, EventDelegate ev)
	{
		if (list != null && !list.Contains(ev)) list.Add(ev);
	}

	public static bool Remove (List<EventDelegate> list, Callback callback)
	{
		if (list == null) return false;
		for (int i = 0; i < list.Count; ++i)
			if (list[i] != null && list[i].Matches(callback)) { list.RemoveAt(i); return true; }
		return false;
	}
}
