// Replacement for NGUI's BetterList<T>: keeps the values and does the work without drawing.
using System.Collections.Generic;

/// <summary>A list with a public size, Pop and a sort taking a compare function.</summary>
public class BetterList<T>
{
	public delegate int CompareFunc(T left, T right);

	readonly List<T> mList = new List<T>();

	public int size { get { return mList.Count; } }

	public T this[int i] { get { return mList[i]; } set { mList[i] = value; } }

	public void Add (T item) { mList.Add(item); }

	public bool Remove (T item) { return mList.Remove(item); }

	public void RemoveAt (int index) { mList.RemoveAt(index); }

	public bool Contains (T item) { return mList.Contains(item); }

	public void Clear () { mList.Clear(); }

	/// <summary>Removes and returns the last item (default when empty).</summary>
	public T Pop ()
	{
		if (mList.Count == 0) return default(T);
		T val = mList[mList.Count - 1];
		mList.RemoveAt(mList.Count - 1);
		return val;
	}

	/// <summary>Stable sort (insertion), so equal items keep their order as in NGUI.</summary>
	public void Sort (CompareFunc comparer)
	{
		for (int i = 1; i < mList.Count; ++i)
		{
			T item = mList[i];
			int j = i - 1;
			for (; j >= 0 && comparer(mList[j], item) > 0; --j) mList[j + 1] = mList[j];
			mList[j + 1] = item;
		}
	}
}
