/*
 * Extension helpers give lookups that do not throw on a missing key: dictionary reads return a
 * caller-supplied fallback or insert a fresh value, and JSONNode reads return null.
 */
using System;
using System.Collections.Generic;
using SimpleJson;

/// <summary>
/// Dictionary Extensions
/// </summary>

public static class DictionaryExtensions
{
    /// <summary>
    /// Get Value of key or Default
    /// </summary>

    public static U GetOrDefault<T, U>(this Dictionary<T, U> dic, T key, U onMissing = default(U))
    {
        U val;

        return dic.TryGetValue(key, out val) ? val : onMissing;
    }

    /// <summary>
    /// Get Value from JSONNode key
    /// </summary>

    public static object GetValue(this JSONNode obj, String key)
    {
        if (obj != null)
        {
            object val;
            // A null node and a missing key both give null, so callers cannot tell them apart.
            return obj.TryGetValue(key, out val) ? val : null;
        }
        return null;
    }
	
    /// <summary>
    /// Get Value of key or insert a new one
    /// </summary>
    
	public static U GetOrInsertNew<T, U>(this Dictionary<T, U> dic, T key)
    where U : new()
    {
		if (dic.ContainsKey(key)) {
			return dic[key];
		}

		U val = new U();
		// The new value is stored before returning, so later calls return this same instance.
		dic[key] = val;
		return val;
	}
}
