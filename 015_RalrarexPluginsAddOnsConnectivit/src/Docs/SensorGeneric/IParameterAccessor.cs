/*
 * Asynchronously reads and writes raw parameter bytes addressed by index and subindex. It also
 * reorders byte arrays for a DataFormatType before display or writing.
 */
using Ralrarex.Visuals.SensorPlugin.Docs;
using System.Threading.Tasks;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.SensorGeneric
{
    public interface IParameterAccessor
    {   
        Task WriteParameter(int index, int subIndex, byte[] dataBytes);
        Task<byte[]> ReadParameter(int index, int subIndex);
        byte[] OrderBytesForDisplay(byte[] bytes, DataFormatType dataFormatType);

        byte[] OrderBytesForWrite(byte[] bytes, DataFormatType dataFormatType);

    }
}
