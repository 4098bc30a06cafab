/*
 * Serializer contract: Serialize reports success as a bool, and Deserialize returns an untyped
 * object.
 */
namespace Ralrarex.Common.Serialization
{
    public interface ISerializer
    {
        bool Serialize(object obj);

        object Deserialize();
    }
}
