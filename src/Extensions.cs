using System;
using System.Collections.Generic;
using SimpleJson;

/// <summary>
/// Small extension helpers: default-value tests, JSON value conversions and null-safe callbacks.
/// </summary>
public static class Extensions
{
    /// <summary>
    /// True for null, zero, or a struct with all fields at their defaults.
    /// </summary>
    public static bool IsDefault<T>(this T value)
    {
        return EqualityComparer<T>.Default.Equals(value, default(T));
    }

    public static int ToInt32(this object value)
    {
        return ConvertJson.ToInt32(value);
    }

    public static uint ToUInt32(this object value)
    {
        return ConvertJson.ToUInt32(value);
    }

    /// <summary>
    /// The value under key when value is a JSON node, else null.
    /// </summary>
    public static object GetValue(this object value, string key)
    {
        return (value as JSONNode).GetValue(key);
    }

    public static string FormatNumber(this long number)
    {
        return Utils.FormatNumber(number);
    }

    public static void Fire<T>(this Action<T> action, T arg)
    {
        if (action != null)
            action(arg);
    }

    public static void Fire<T1, T2>(this Action<T1, T2> action, T1 arg1, T2 arg2)
    {
        if (action != null)
            action(arg1, arg2);
    }
}
