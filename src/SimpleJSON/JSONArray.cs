/*
 * Holds an ordered list of child nodes. A read outside the list returns a JSONLazyCreator tied to
 * the array, so a later write through it appends. Writes outside the list, keyed writes and keyed
 * Add also append, because keys are ignored. The array renders itself as compact JSON text,
 * indented text or the binary form.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace SimpleJson
{
    public class JSONArray : JSONNode
    {
        private List<JSONNode> m_List = new List<JSONNode>();

        public override JSONNode this[int aIndex]
        {
            get
            {
                // An out-of-range read never throws; the placeholder compares equal to null, and
                // ContainsKey treats it as missing.
                if (aIndex < 0 || aIndex >= m_List.Count)
                    return new JSONLazyCreator(this);
                return m_List[aIndex];
            }
            set
            {
                // An out-of-range index appends at the end rather than at that index, so arr[10] =
                // x on an empty array puts x at position 0.
                if (aIndex < 0 || aIndex >= m_List.Count)
                    m_List.Add(value);
                else
                    m_List[aIndex] = value;
            }
        }
        public override JSONNode this[string aKey]
        {
            get { return new JSONLazyCreator(this); }
            set { m_List.Add(value); }
        }
        public override int Count
        {
            get { return m_List.Count; }
        }

        public override string Value
        {
            get { return ToString(); }
        }

        public override void Add(string aKey, JSONNode aItem)
        {
            m_List.Add(aItem);
        }

        public override JSONNode Remove(int aIndex)
        {
            if (aIndex < 0 || aIndex >= m_List.Count)
                return null;
            JSONNode tmp = m_List[aIndex];
            m_List.RemoveAt(aIndex);
            return tmp;
        }

        public override JSONNode Remove(JSONNode aNode)
        {
            m_List.Remove(aNode);
            return aNode;
        }

        public override IEnumerable<JSONNode> Childs
        {
            get { return m_List; }
        }

        public void ForEach(Action<JSONNode> aAction)
        {
            m_List.ForEach(aAction);
        }

        public override string ToString()
        {
            return "[" + string.Join(", ", m_List) + "]";
        }

        public override string ToString(string aPrefix)
        {
            string result = "[ ";
            foreach (JSONNode N in m_List)
            {
                // The opening "[ " is 2 characters long, so a comma is added only after the first
                // element. Two elements with an empty prefix render as [ , newline, 3 spaces, 1, a
                // comma and a space, newline, 3 spaces, 2, newline, ].
                if (result.Length > 3)
                    result += ", ";
                result += "\n" + aPrefix + "   " + N.ToString(aPrefix + "   ");
            }
            result += "\n" + aPrefix + "]";
            return result;
        }

        public override void Serialize(BinaryWriter aWriter)
        {
            aWriter.Write((byte)JSONBinaryTag.Array);
            // The count is written as a 4-byte int before the children, so a reader knows how many
            // nodes follow.
            aWriter.Write(m_List.Count);
            foreach (JSONNode N in m_List)
                N.Serialize(aWriter);
        }
    }
}
