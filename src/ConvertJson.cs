using System;
using System.Collections.Generic;
using System.Linq;
using SimpleJson;
using System.Globalization;

/// <summary>
/// Converts JSON values, from a JSON line value string,  from one type to another
/// such as converting a JSON string value to an integer/byte/boolean/float etc
/// 
/// Usage:
/// 
/// obj = JSON.LoadJSON(string);
/// foreach (KeyValuePair kv in obj)
/// {
///     switch (_namemap[ConvertJSON.ToString(kv.Key)])
///     {
///         case 'MyData.MapName1': value = ConvertJSON.ToInt32(kv.Value); break;
///         case 'MyData.MapName2': value = ConvertJSON.ToString(kv.Value); break;
///         case 'MyData.MapName3': value = ConvertJSON.ToFloat(kv.Value); break;
///     }
/// }
/// </summary>

public class ConvertJson : UnityEngine.MonoBehaviour
{

    /// <summary>
    /// Converts object to Int64.
    /// </summary>
    /// <param name="obj">value</param>
    /// <returns>Int64 value</returns>

    public static Int64 ToInt64(object obj)
    {
        // Convert.ToInt64 rounds half to even, so "2.5" gives 2 and "3.5" gives 4. A value past
        // the Int64 range throws OverflowException, while unparseable node text arrives here as 0.
        return Convert.ToInt64(ToDouble(obj));
    }

    /// <summary>
    /// Converts object to Int32.
    /// </summary>
    /// <param name="obj">value</param>	
    /// <returns>Int32 value</returns>

    public static Int32 ToInt32(object obj)
    {
        return Convert.ToInt32(ToDouble(obj));

    }

    /// <summary>
    /// Converts object to Int16.
    /// </summary>
    /// <param name="obj">value</param>
    /// <returns>Int16 value</returns>

    public static Int16 ToInt16(object obj)
    {
        return Convert.ToInt16(ToDouble(obj));

    }
    /// <summary>
    /// Converts object to UInt64.
    /// </summary>
    /// <param name="obj">value</param>	
    /// <returns>UInt64 value</returns>

    public static UInt64 To_UInt64(object obj)
    {
        // Unlike the other integer readers, this parses ToString output with double.Parse, so
        // empty or malformed node text throws FormatException instead of becoming 0.
        double d = double.Parse(ToString(obj), CultureInfo.InvariantCulture);
        return Convert.ToUInt64(d);
    }
    /// <summary>
    /// Converts object to UInt32.
    /// </summary>
    /// <param name="obj">value</param>	
    /// <returns>UInt32 value</returns>

    public static UInt32 ToUInt32(object obj)
    {
        return Convert.ToUInt32(ToDouble(obj));

    }

    /// <summary>
    /// Converts object to UInt16.
    /// </summary>
    /// <param name="obj">value</param>	
    /// <returns>UInt16 value</returns>

    public static UInt16 ToUInt16(object obj)
    {
        return Convert.ToUInt16(ToDouble(obj));

    }

    /// <summary>
    /// Converts object to String.
    /// </summary>
    /// <param name="obj">value</param>	
    /// <returns>String value</returns>

    public static String ToString(object obj)
    {
        if (obj is JSONNode)
        {
            return (obj as JSONNode).Value;
        }

        // Convert.ToString returns an empty string for null, so callers never get null from this
        // path.
        return Convert.ToString(obj);
    }

    /// <summary>
    /// Converts object to float.
    /// </summary>
    /// <param name="obj">value</param>	
    /// <returns>float value</returns>
    public static float ToFloat(object obj)
    {
      
        if (obj is JSONNode)
        {
            float ret = 0;
            // NumberStyles.Any with InvariantCulture means separators are read the same way
            // on every device, whatever its UI culture.
            if (float.TryParse((obj as JSONNode).Value, System.Globalization.NumberStyles.Any, CultureInfo.InvariantCulture, out ret))
            {
                return ret;
            }
            else
            {
                return 0;
            }
        }
        return (float) Convert.ToDouble(obj);
        
    }

    /// <summary>
    /// Converts object to double.
    /// </summary>
    /// <param name="obj">value</param>	
    /// <returns>double value</returns>

    public static double ToDouble(object obj)
    {
        if (obj is JSONNode)
        {
            double ret = 0;
            // A failed parse returns 0, so a missing or text-valued field cannot be told apart
            // from a real zero.
            if (double.TryParse((obj as JSONNode).Value, System.Globalization.NumberStyles.Any, CultureInfo.InvariantCulture, out ret))
            {
                return ret;
            }
            else
            {
                return 0;
            }
        }
        return Convert.ToDouble(obj);
    }

    /// <summary>
    /// Converts object to byte.
    /// </summary>
    /// <param name="obj">value</param>
    /// <returns>byte value</returns>	

    public static byte ToByte(object obj)
    {

        if (obj is JSONNode)
        {
            byte ret = 0;
            // byte.TryParse uses default integer styles, so "255" gives 255 while "256" or "1.5"
            // falls through to 0.
            if (byte.TryParse((obj as JSONNode).Value, out ret))
            {
                return ret;
            }
            else
            {
                return 0;
            }
        }
        return Convert.ToByte(obj);

    }

    /// <summary>
    /// Converts object to boolean.
    /// </summary>
    /// <param name="obj">value</param>
    /// <returns>boolean value</returns>	

    public static bool ToBoolean(object obj)
    {

        if (obj is JSONNode)
        {
            bool ret = false;
            // bool.TryParse accepts only true or false text, ignoring case, so "1" or "yes" reads
            // as false.
            if (bool.TryParse((obj as JSONNode).Value, out ret))
            {
                return ret;
            }
            else
            {
                return false;
            }
        }
        return Convert.ToBoolean(obj);


    }

    /// <summary>
    /// Test to see if JSONLine object has child nodes or not
    /// </summary>
    /// <param name="obj">JSONLine object</param>
    /// <returns>true or false</returns>	

    public static bool HasChildNodes(object obj)
    {
        if (obj is JSONNode)
        {
            JSONNode x = obj as JSONNode;
            // Only a JSONNode with at least one child counts; any other object, including null,
            // returns false.
            if (x.Count > 0)
                return true;

        }

        return false;
    }

    /// <summary>
    /// Test to see if JSONLine object empty value
    /// </summary>
    /// <param name="obj">JSONLine object</param>
    /// <param name="checkIfValueIsNull">bool check if null</param> 
    /// <returns>true or false</returns>	

    public static bool HasEmptyValue(object obj, bool checkIfValueIsNull = true)
    {
        if (obj is JSONNode)
        {
            JSONNode x = obj as JSONNode;
            // The result is false only for a JSONNode whose Value is non-empty; any non-node,
            // including null, is reported as empty.
            if ((!String.IsNullOrEmpty(x.Value)) && (!((object)x).Equals(String.Empty)))
                return false;
        }

        return true;
    }


}
