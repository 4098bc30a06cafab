/*
 * Contract for an object that writes and reads its own members through a given ISerializer, with a
 * hook to call when reading fails.
 */
namespace Ralrarex.Common.Serialization
{
    public interface ISerialize
    {
        void SerializeMembers(ISerializer serializer);
        void DeserializeMembers(ISerializer serializer);
        void OnDeserializationFailed();
    }
}
