/*
 * Base node of the SimpleJson tree, plus its parser. Its virtual members describe a plain scalar:
 * no children, null from both indexers, an empty Value and writes that do nothing. JSONArray,
 * JSONData and JSONLazyCreator override these. Lookups combine the overloaded == with
 * placeholders, so a missing key and a JSON null literal both compare equal to null, while
 * ContainsKey still sees the null literal. Parse reads text by recursive descent over a shared
 * index and throws FormatException at the first unexpected character.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Globalization;

namespace SimpleJson
{
    public class JSONNode
    {
        /// <summary>
        /// The base indexers return a real null, not a placeholder, so ContainsKey reports false on
        /// such nodes.
        /// </summary>
        public virtual JSONNode this[int aIndex] { get { return null; } set { } }

        public virtual JSONNode this[string aKey] { get { return null; } set { } }

        public virtual string Value { get { return ""; } set { } }

        public virtual int Count { get { return 0; } }

        public virtual void Add(string aKey, JSONNode aItem)
        {
        }

        public virtual void Add(JSONNode aItem)
        {
            // Forwards with an empty key; JSONArray ignores the key and appends.
            Add("", aItem);
        }

        public virtual JSONNode Remove(string aKey)
        {
            return null;
        }

        public virtual JSONNode Remove(int aIndex)
        {
            return null;
        }

        public virtual JSONNode Remove(JSONNode aNode)
        {
            return aNode;
        }

        public virtual IEnumerable<JSONNode> Childs
        {
            get { yield break; }
        }

        public virtual IEnumerable<KeyValuePair<string, JSONNode>> NodesWithKeys
        {
            get { yield break; }
        }

        public IEnumerator<JSONNode> GetEnumerator()
        {
            return Childs.GetEnumerator();
        }

        // A key holding JSON null is found, but comes back as null.
        public bool TryGetValue(string aKey, out object aValue)
        {
            aValue = null;
            if (!ContainsKey(aKey))
                return false;
            JSONNode node = this[aKey];
            // node != null goes through the overloaded operator, so a JSON null literal leaves
            // aValue null here.
            if (node != null)
                aValue = node;
            return true;
        }

        public bool ContainsKey(string aKey)
        {
            JSONNode node = this[aKey];
            // ReferenceEquals bypasses the overloaded ==, which would treat a null literal as
            // absent. JSONArray's string indexer always returns a placeholder, so an array never
            // contains a key.
            return !ReferenceEquals(node, null) && !(node is JSONLazyCreator);
        }

        public bool HasChildNodes()
        {
            return Count > 0;
        }

        public bool AsBool
        {
            get
            {
                bool v;
                double d;
                // For example, "True" and "true" give true, "0" gives false, "2.5" gives true, and
                // "yes" or an empty Value gives false.
                if (bool.TryParse(Value, out v))
                    return v;
                return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) && d != 0;
            }
        }

        public JSONClass AsObject
        {
            get { return this as JSONClass; }
        }

        public override string ToString()
        {
            return "null";
        }

        public virtual string ToString(string aPrefix)
        {
            return ToString();
        }

        public virtual void Serialize(BinaryWriter aWriter)
        {
            aWriter.Write((byte)JSONBinaryTag.Value);
            // Only Value is written, so a number and a string with the same text serialize alike.
            aWriter.Write(Value);
        }

        public static implicit operator JSONNode(string s)
        {
            // A plain string converts to a quoted string node, so node["k"] = "5" stores the
            // string "5". Int and float convert to unquoted numbers.
            return new JSONData(s);
        }

        public static implicit operator JSONNode(float n)
        {
            return new JSONData(n);
        }

        public static implicit operator JSONNode(int n)
        {
            return new JSONData(n);
        }

        public static implicit operator string(JSONNode d)
        {
            // For an array node, Value is its JSON text, so converting it gives that text.
            return ReferenceEquals(d, null) ? null : d.Value;
        }

        public static bool operator ==(JSONNode a, object b)
        {
            // Only a comparison with null is widened; two distinct nodes holding the same text are
            // never equal under ==.
            if (b == null && (a is JSONLazyCreator || (a is JSONData && ((JSONData)a).IsNull)))
                return true;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(JSONNode a, object b)
        {
            return !(a == b);
        }

        internal static string Escape(string aText)
        {
            StringBuilder result = new StringBuilder();
            foreach (char c in aText)
            {
                switch (c)
                {
                    case '\\': result.Append("\\\\"); break;
                    case '\"': result.Append("\\\""); break;
                    case '\n': result.Append("\\n"); break;
                    case '\r': result.Append("\\r"); break;
                    case '\t': result.Append("\\t"); break;
                    case '\b': result.Append("\\b"); break;
                    case '\f': result.Append("\\f"); break;
                    default:
                        if (c < ' ')
                            result.Append("\\u").Append(((int)c).ToString("x4"));
                        else
                            result.Append(c);
                        break;
                }
            }
            return result.ToString();
        }

        public static JSONNode Parse(string aJSON)
        {
            // Null, empty or whitespace-only text gives null rather than an exception.
            if (string.IsNullOrEmpty(aJSON) || aJSON.Trim().Length == 0)
                return null;
            int i = 0;
            JSONNode result = ParseElement(aJSON, ref i);
            SkipWhite(aJSON, ref i);
            // Anything after the first value fails; for example, "[1] x" throws at index 4.
            if (i < aJSON.Length)
                throw new FormatException("JSON Parse: unexpected '" + aJSON[i] + "' at " + i);
            return result;
        }

        private static void SkipWhite(string s, ref int i)
        {
            while (i < s.Length && char.IsWhiteSpace(s[i]))
                i++;
        }

        private static void Expect(string s, ref int i, char c)
        {
            SkipWhite(s, ref i);
            if (i >= s.Length || s[i] != c)
                throw new FormatException("JSON Parse: expected '" + c + "' at " + i);
            i++;
        }

        private static JSONNode ParseElement(string s, ref int i)
        {
            SkipWhite(s, ref i);
            if (i >= s.Length)
                throw new FormatException("JSON Parse: unexpected end");
            char c = s[i];
            if (c == '{')
            {
                JSONClass obj = new JSONClass();
                i++;
                SkipWhite(s, ref i);
                if (i < s.Length && s[i] == '}')
                {
                    i++;
                    return obj;
                }
                while (true)
                {
                    SkipWhite(s, ref i);
                    // Keys must be quoted. A trailing comma, as in {"a":1,}, fails here because
                    // '}' arrives where a key is expected.
                    if (i >= s.Length || s[i] != '"')
                        throw new FormatException("JSON Parse: expected a key at " + i);
                    string key = ParseString(s, ref i);
                    Expect(s, ref i, ':');
                    obj.Add(key, ParseElement(s, ref i));
                    SkipWhite(s, ref i);
                    if (i < s.Length && s[i] == ',')
                    {
                        i++;
                        continue;
                    }
                    Expect(s, ref i, '}');
                    return obj;
                }
            }
            if (c == '[')
            {
                JSONArray arr = new JSONArray();
                i++;
                SkipWhite(s, ref i);
                if (i < s.Length && s[i] == ']')
                {
                    i++;
                    return arr;
                }
                while (true)
                {
                    // A trailing comma in an array, as in [1,], reaches ParseElement at ']' and
                    // fails as an empty bad value.
                    arr.Add(ParseElement(s, ref i));
                    SkipWhite(s, ref i);
                    if (i < s.Length && s[i] == ',')
                    {
                        i++;
                        continue;
                    }
                    Expect(s, ref i, ']');
                    return arr;
                }
            }
            if (c == '"')
                return new JSONData(ParseString(s, ref i));
            int start = i;
            // The scan accepts letters, digits, '-', '+' and '.', so it stops at a delimiter. The
            // text is kept as written, so 1e3 and 1.50 stay unchanged. Besides numbers, only
            // lowercase true, false and null are accepted.
            while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '-' || s[i] == '+' || s[i] == '.'))
                i++;
            string literal = s.Substring(start, i - start);
            double number;
            if (literal == "true" || literal == "false" || literal == "null"
                || double.TryParse(literal, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                return new JSONData(literal, false);
            throw new FormatException("JSON Parse: bad value '" + literal + "' at " + start);
        }

        private static string ParseString(string s, ref int i)
        {
            StringBuilder sb = new StringBuilder();
            // i starts on the opening quote, and on return it sits just past the closing quote.
            i++;
            while (i < s.Length && s[i] != '"')
            {
                char c = s[i++];
                if (c != '\\')
                {
                    sb.Append(c);
                    continue;
                }
                if (i >= s.Length)
                    break;
                c = s[i++];
                switch (c)
                {
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 't': sb.Append('\t'); break;
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'u':
                        sb.Append((char)int.Parse(s.Substring(i, 4), NumberStyles.AllowHexSpecifier));
                        i += 4;
                        break;
                    default: sb.Append(c); break;
                }
            }
            if (i >= s.Length)
                throw new FormatException("JSON Parse: unterminated string");
            i++;
            return sb.ToString();
        }
    }
}
