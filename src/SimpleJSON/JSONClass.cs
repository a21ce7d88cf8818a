/*
 * Represents a JSON object as a dictionary from keys to child nodes. Reading a missing key returns
 * a JSONLazyCreator bound to this object and key instead of null. Integer access uses the
 * dictionary's enumeration order through ElementAt. An empty or null key passed to Add is replaced
 * by a new GUID, so the item is still stored. Three output forms share the same walk over the
 * dictionary: compact text from ToString(), indented text from ToString(prefix), and binary output
 * from Serialize.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SimpleJson
{
    public class JSONClass : JSONNode, System.Collections.IEnumerable
    {
        private Dictionary<string, JSONNode> m_Dict = new Dictionary<string, JSONNode>();
        public JSONClass()
        {
        }
        public override JSONNode this[string aKey]
        {
            get
            {
                // A missing key yields a new JSONLazyCreator each time. Nothing is stored until a
                // value is assigned.
                if (m_Dict.ContainsKey(aKey))
                    return m_Dict[aKey];
                else
                    return new JSONLazyCreator(this, aKey);
            }
            set
            {
                // Assigning to an existing key replaces its value, so keys stay unique.
                if (m_Dict.ContainsKey(aKey))
                    m_Dict[aKey] = value;
                else
                    m_Dict.Add(aKey, value);
            }
        }
        public override JSONNode this[int aIndex]
        {
            get
            {
                // Out-of-range indexes return null instead of throwing. Valid indexes follow the
                // dictionary's enumeration order, which is not guaranteed to match insertion order
                // after removals.
                if (aIndex < 0 || aIndex >= m_Dict.Count)
                    return null;
                return m_Dict.ElementAt(aIndex).Value;
            }
            set
            {
                // An out-of-range write is ignored. A valid one keeps the key at that position and
                // only replaces its value.
                if (aIndex < 0 || aIndex >= m_Dict.Count)
                    return;
                string key = m_Dict.ElementAt(aIndex).Key;
                m_Dict[key] = value;
            }
        }
        public override int Count
        {
            get { return m_Dict.Count; }
        }
        public override string Value
        {
            // The value of an object node is its compact JSON text.
            get { return ToString(); }
        }

        public override void Add(string aKey, JSONNode aItem)
        {
            if (!string.IsNullOrEmpty(aKey))
            {
                // A duplicate key overwrites the earlier item, the same as the string indexer.
                if (m_Dict.ContainsKey(aKey))
                    m_Dict[aKey] = aItem;
                else
                    m_Dict.Add(aKey, aItem);
            }
            else
                m_Dict.Add(Guid.NewGuid().ToString(), aItem);
        }

        public override JSONNode Remove(string aKey)
        {
            // Returns null for a missing key, otherwise the removed node.
            if (!m_Dict.ContainsKey(aKey))
                return null;
            JSONNode tmp = m_Dict[aKey];
            m_Dict.Remove(aKey);
            return tmp;
        }

        public override JSONNode Remove(int aIndex)
        {
            if (aIndex < 0 || aIndex >= m_Dict.Count)
                return null;
            // Each index lookup walks the dictionary, so the cost grows with the number of
            // entries.
            var item = m_Dict.ElementAt(aIndex);
            m_Dict.Remove(item.Key);
            return item.Value;
        }

        public override JSONNode Remove(JSONNode aNode)
        {
            try
            {
                // Removes the first entry whose value is == aNode. When there is no match, First
                // throws, and the catch turns that into a null result.
                var item = m_Dict.Where(k => k.Value == aNode).First();
                m_Dict.Remove(item.Key);
                return aNode;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Yields only the values. NodesWithKeys below also exposes the keys.
        /// </summary>
        public override IEnumerable<JSONNode> Childs
        {
            get
            {
                foreach (KeyValuePair<string, JSONNode> N in m_Dict)
                    yield return N.Value;
            }
        }

        public override IEnumerable<KeyValuePair<string, JSONNode>> NodesWithKeys
        {
            get { return m_Dict; }
        }

        /// <summary>
        /// Yields each key-value pair boxed as an object, for the non-generic IEnumerable.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            foreach (KeyValuePair<string, JSONNode> N in m_Dict)
                yield return N;
        }

        public override string ToString()
        {
            string result = "{";
            foreach (var kvp in m_Dict)
            {
                // The text starts as "{" (length 1), and any written entry makes it longer than 2.
                // So a comma goes before every entry except the first, e.g. {"a":1, "b":2}.
                if (result.Length > 2)
                    result += ", ";
                result += "\"" + JSONNode.Escape(kvp.Key) + "\":" + kvp.Value.ToString();
            }
            result += "}";
            return result;
        }

        public override string ToString(string aPrefix)
        {
            string result = "{ ";
            foreach (var kvp in m_Dict)
            {
                // The text starts as "{ " (length 2), so the check above 3 adds commas the same
                // way. Each entry goes on a new line, indented three spaces deeper than aPrefix.
                if (result.Length > 3)
                    result += ", ";
                result += "\n" + aPrefix + "   ";
                result += "\"" + JSONNode.Escape(kvp.Key) + "\" : " + kvp.Value.ToString(aPrefix + "   ");
            }
            result += "\n" + aPrefix + "}";
            return result;
        }

        public override void Serialize(System.IO.BinaryWriter aWriter)
        {
            aWriter.Write((byte)JSONBinaryTag.Class);
            // The layout is a class tag byte, then the entry count as a 32-bit integer, then each
            // key as a length-prefixed string followed by its child's own serialized form.
            aWriter.Write(m_Dict.Count);
            foreach (string K in m_Dict.Keys)
            {
                aWriter.Write(K);
                m_Dict[K].Serialize(aWriter);
            }
        }
    }
}
