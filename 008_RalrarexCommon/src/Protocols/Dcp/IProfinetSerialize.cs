/*
 * Writes Profinet data to a stream and returns an integer.
 */
using System.IO;

namespace Ralrarex.Common.Protocols.Dcp
{
    public interface IProfinetSerialize
    {
        int Serialize(Stream buffer);
    }
}
