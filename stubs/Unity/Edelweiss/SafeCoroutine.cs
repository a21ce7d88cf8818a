// Stand-in for Edelweiss.Coroutine: a coroutine that catches its exceptions (first step included), logs them and records ThrewException.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Edelweiss.Coroutine
{
	public class SafeCoroutine : CustomYieldInstruction
	{
		bool m_Done;

		internal SafeCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (owner.StartCoroutine(Run(routine)) == null) m_Done = true;
		}

		// Kept for callers; exceptions are always caught.
		public bool CatchExceptions { get; set; } = true;
		public bool ThrewException { get; private set; }
		public override bool keepWaiting => !m_Done;

		// Steps the routine and any nested IEnumerators itself so every throw lands here.
		IEnumerator Run(IEnumerator routine)
		{
			Stack<IEnumerator> stack = new Stack<IEnumerator>();
			stack.Push(routine);
			while (stack.Count > 0)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					ThrewException = true;
					Debug.LogException(e);
					break;
				}
				if (!more) { stack.Pop(); continue; }
				if (top.Current is IEnumerator nested && !(top.Current is CustomYieldInstruction)) { stack.Push(nested); continue; }
				yield return top.Current;
			}
			m_Done = true;
		}
	}

	public static class SafeCoroutineExtensions
	{
		public static SafeCoroutine StartSafeCoroutine(this MonoBehaviour owner, IEnumerator routine) => new SafeCoroutine(owner, routine);
	}
}
