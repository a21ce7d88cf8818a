/*
 * Byte tags that Serialize writes before each node, so a reader can tell the node's kind.
 */
namespace SimpleJson
{
    public enum JSONBinaryTag
    {
        Array = 1,
        Class = 2,
        Value = 3
    }
}
