/*
 * Each read on a placeholder returns another placeholder pointing at it. A write wraps the value
 * in a new array or object and hands it up the chain until a real node takes it.
 */
namespace SimpleJson
{
    // Stands for a missing key or index: writing into it puts a real node into the parent.
    public class JSONLazyCreator : JSONNode
    {
        private JSONNode m_Node;
        /// <summary>
        /// m_Key is null when the placeholder stands for an index, which makes Set call Add without
        /// a key.
        /// </summary>
        private string m_Key;

        public JSONLazyCreator(JSONNode aNode)
        {
            m_Node = aNode;
        }
        public JSONLazyCreator(JSONNode aNode, string aKey)
        {
            m_Node = aNode;
            m_Key = aKey;
        }

        private void Set(JSONNode aVal)
        {
            if (m_Key == null)
                m_Node.Add(aVal);
            else
                m_Node.Add(m_Key, aVal);
            // Clearing the parent uses the placeholder up, so it attaches a node to its parent
            // only once.
            m_Node = null;
        }

        public override JSONNode this[int aIndex]
        {
            get { return new JSONLazyCreator(this); }
            set
            {
                JSONArray tmp = new JSONArray();
                tmp.Add(value);
                Set(tmp);
            }
        }
        public override JSONNode this[string aKey]
        {
            get { return new JSONLazyCreator(this, aKey); }
            set
            {
                JSONClass tmp = new JSONClass();
                // For example, a placeholder p for key "a" on an object, written as p["b"] = 5,
                // passes {"b":5} to that object's Add under "a".
                tmp.Add(aKey, value);
                Set(tmp);
            }
        }

        public override void Add(JSONNode aItem)
        {
            JSONArray tmp = new JSONArray();
            tmp.Add(aItem);
            Set(tmp);
        }

        public override void Add(string aKey, JSONNode aItem)
        {
            JSONClass tmp = new JSONClass();
            tmp.Add(aKey, aItem);
            Set(tmp);
        }

        public override string ToString()
        {
            return "";
        }
    }
}
