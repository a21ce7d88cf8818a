/*
 * Stores one scalar as text, plus a flag saying whether it is written as a JSON string. Numbers,
 * booleans and null literals keep their text unquoted. The numeric constructors use the invariant
 * culture, so 1.5 becomes "1.5" in any locale.
 */
using System;
using System.Globalization;

namespace SimpleJson
{
    public class JSONData : JSONNode
    {
        private string m_Data;
        // Numbers, true, false and null are written without quotes.
        private bool m_Quoted;

        public JSONData(string aData) : this(aData, true)
        {
        }
        public JSONData(float aData) : this(aData.ToString(CultureInfo.InvariantCulture), false)
        {
        }
        public JSONData(bool aData) : this(aData ? "true" : "false", false)
        {
        }
        public JSONData(int aData) : this(aData.ToString(CultureInfo.InvariantCulture), false)
        {
        }
        public JSONData(ulong aData) : this(aData.ToString(CultureInfo.InvariantCulture), false)
        {
        }
        internal JSONData(string aData, bool aQuoted)
        {
            m_Data = aData;
            m_Quoted = aQuoted;
        }

        internal bool IsNull
        {
            // A quoted "null" is the text null, not JSON null; only the unquoted literal or a
            // missing string counts.
            get { return m_Data == null || (!m_Quoted && m_Data == "null"); }
        }

        public override string Value
        {
            get { return m_Data; }
            set
            {
                m_Data = value;
                // Assigning Value always makes the node a string, so a number node set to "5"
                // through Value then prints with quotes.
                m_Quoted = true;
            }
        }

        public override string ToString()
        {
            if (m_Data == null)
                return "null";
            return m_Quoted ? "\"" + Escape(m_Data) + "\"" : m_Data;
        }
    }
}
