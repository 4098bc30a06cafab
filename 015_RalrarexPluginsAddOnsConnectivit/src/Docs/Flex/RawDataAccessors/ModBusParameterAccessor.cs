/*
 * Reads and writes holding registers over Modbus, addressed by index cast to a byte; the sub-index
 * is ignored. Writes must be exactly two bytes. The byte order is reversed for writing but kept as
 * read for display.
 */
using System;
using Ralrarex.Common.Flex.Protocol.Application.ModBus;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.SensorGeneric;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Flex.RawDataAccessors;

public class ModBusParameterAccessor : IParameterAccessor
{
    private readonly IModBusApplicationLayer _applicationLayer;

    public ModBusParameterAccessor(IModBusApplicationLayer applicationLayer)
    {
        _applicationLayer = applicationLayer;
    }

    public async Task WriteParameter(int index, int subIndex, byte[] dataBytes)
    {
        if (dataBytes.Length != 2)
        {
            throw new InvalidOperationException("Data does not contain exactly 2 bytes");
        }

        await Task.Run(() => _applicationLayer.WriteHoldingRegister((byte)index, dataBytes));
    }

    public async Task<byte[]> ReadParameter(int index, int subIndex)
    {
        return await Task.Run(() => _applicationLayer.ReadHoldingRegister((byte)index).ToArray());
    }

    public byte[] OrderBytesForDisplay(byte[] bytes, DataFormatType dataFormatType) => bytes;

    /// <summary>
    /// For example, {0x12, 0x34} from the editor is sent as {0x34, 0x12}.
    /// </summary>
    public byte[] OrderBytesForWrite(byte[] bytes, DataFormatType dataFormatType) => bytes.Reverse().ToArray();
}
