// Stand-in for Unity's Transform: the parent/children hierarchy with plain position, rotation and scale values.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> m_Children = new List<Transform>();
		Transform m_Parent;

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent { get => m_Parent; set => SetParent(value, true); }
		public Transform root { get { Transform t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }
		public int childCount => m_Children.Count;
		public Transform GetChild(int index) => m_Children[index];
		public IEnumerator GetEnumerator() => m_Children.ToArray().GetEnumerator();

		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == m_Parent || p == this) return;
			Vector3 pos = position; Quaternion rot = rotation;
			bool was = gameObject.activeInHierarchy;
			m_Parent?.m_Children.Remove(this);
			m_Parent = Object.IsNull(p) ? null : p;
			m_Parent?.m_Children.Add(this);
			if (worldPositionStays) { position = pos; rotation = rot; }
			bool now = gameObject.activeInHierarchy;
			if (now && !was) Lifecycle.Activated(gameObject);
			else if (was && !now) Lifecycle.Deactivated(gameObject);
		}

		/// <summary>
		/// Root transforms always report index 0 here, and SetSiblingIndex leaves them untouched,
		/// while Unity keeps an order among a scene's root objects.
		/// </summary>
		public int GetSiblingIndex() => m_Parent != null ? m_Parent.m_Children.IndexOf(this) : 0;
		public void SetSiblingIndex(int index)
		{
			if (m_Parent == null) return;
			m_Parent.m_Children.Remove(this);
			m_Parent.m_Children.Insert(Math.Max(0, Math.Min(index, m_Parent.m_Children.Count)), this);
		}

		// A direct child by name, or a path "a/b/c" of names below this transform (inactive ones too).
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				if (part.Length == 0) continue;
				t = t.m_Children.Find(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public Vector3 lossyScale => m_Parent == null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale);
		public Quaternion rotation
		{
			get => m_Parent == null ? localRotation : m_Parent.rotation * localRotation;
			set => localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
		}
		public Vector3 position
		{
			get => m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition);
			set => localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value);
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;
		public Vector3 forward => rotation * Vector3.forward;

		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, v = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(s.x != 0 ? v.x / s.x : 0, s.y != 0 ? v.y / s.y : 0, s.z != 0 ? v.z / s.z : 0);
		}

	}
}
