/*
 * Reads Profinet data from a stream and returns an integer.
 */
using System.IO;

namespace Ralrarex.Common.Protocols.Dcp
{
    public interface IProfinetDeserialize
    {
        int Deserialize(Stream buffer);
    }
}
