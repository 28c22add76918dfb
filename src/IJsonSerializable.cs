/*
 * A type implementing this renders itself as a SimpleJSON node.
 */
using SimpleJSON;

public interface IJsonSerializable
{
    JSONNode SerializeClass();
}
