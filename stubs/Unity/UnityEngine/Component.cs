// Stand-in for Unity's Component and Behaviour: the parts every script inherits (gameObject, GetComponent..., enabled).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;

		protected Component() { m_GameObject = GameObject.s_Adding; }

		public GameObject gameObject => m_GameObject;
		public Transform transform => m_GameObject?.transform;
		public override string name { get => m_GameObject != null ? m_GameObject.name : base.name; set { if (m_GameObject != null) m_GameObject.name = value; else base.name = value; } }
		public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }
		/// <summary>
		/// Any string is compared here, while Unity reports an error for a tag that is not defined.
		/// </summary>
		public bool CompareTag(string t) => m_GameObject.tag == t;

		public T GetComponent<T>() => m_GameObject.GetComponent<T>();
		public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
		public Component GetComponent(string type) => m_GameObject.GetComponent(type);
		public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
		public Component[] GetComponents(Type type) => m_GameObject.GetComponents(type);
		public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>(false);
		public T GetComponentInChildren<T>(bool includeInactive) => m_GameObject.GetComponentInChildren<T>(includeInactive);
		public Component GetComponentInChildren(Type type, bool includeInactive = false) => m_GameObject.GetComponentInChildren(type, includeInactive);
		public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => m_GameObject.GetComponentsInChildren(type, includeInactive);
		public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();
		public T[] GetComponentsInParent<T>(bool includeInactive = false) => m_GameObject.GetComponentsInParent<T>(includeInactive);

		public void SendMessage(string methodName) => m_GameObject.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => m_GameObject.SendMessage(methodName, value);
		public void SendMessage(string methodName, SendMessageOptions options) => m_GameObject.SendMessage(methodName, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => m_GameObject.SendMessage(methodName, value, options);
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => m_GameObject.BroadcastMessage(methodName, parameter, options);

		// Destroying a component removes it from its object; destroying a Transform destroys the object.
		internal override void DestroyNow()
		{
			// Unity refuses to destroy a Transform component and logs an error; this stub destroys
			// the whole GameObject instead.
			if (this is Transform) { m_GameObject.DestroyNow(); return; }
			if (this is MonoBehaviour mb && mb.m_OnEnableCalled) Lifecycle.Disable(mb);
			Remove();
		}
		internal void Remove()
		{
			if (m_Destroyed) return;
			if (this is MonoBehaviour mb) Lifecycle.Destroyed(mb);
			m_Destroyed = true;
			m_GameObject.m_Components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;
		public bool enabled
		{
			get => m_Enabled;
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (this is MonoBehaviour mb && !m_Destroyed && gameObject.activeInHierarchy && mb.m_Awoken)
				{
					if (value) Lifecycle.Enable(mb); else Lifecycle.Disable(mb);
				}
			}
		}
		public bool isActiveAndEnabled => m_Enabled && !m_Destroyed && m_GameObject != null && m_GameObject.activeInHierarchy;
	}
}
