/*
 * Single-byte memory access over the Slim protocol. Reads come from the low RAM area and writes go
 * to the low EEPROM area, both at the index cast to a byte. The numeric formats (Integer, UInteger
 * and Float) have their byte order reversed for both display and write, while Hex, Binary and
 * String pass through unchanged. Any other format value throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Flex.Protocol.DataLink.Slim;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.SensorGeneric;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Flex.RawDataAccessors;

public class SlimParameterAccessor : IParameterAccessor
{
    private readonly ISlimProtocol _slimProtocol;

    public SlimParameterAccessor(ISlimProtocol slimProtocol)
    {
        _slimProtocol = slimProtocol;
    }

    public async Task WriteParameter(int index, int subIndex, byte[] dataBytes)
    {
        // Only one byte at a time can be written; any other length throws before the device is
        // contacted.
        if (dataBytes.Length != 1)
        {
            throw new InvalidOperationException();
        }

        await Task.Run(() => _slimProtocol.WriteMemory(MemoryAreaControlByte.WriteLowEeprom, (byte)index, dataBytes[0]));
    }

	public async Task<byte[]> ReadParameter(int index, int subIndex)
	{
		// Always returns a one-element array that holds the single byte read.
		return await Task.Run(() => new List<byte> {
				_slimProtocol.ReadMemory(MemoryAreaControlByte.ReadLowRam, (byte)index)
			}.ToArray());
    }

    public byte[] OrderBytesForDisplay(byte[] bytes, DataFormatType dataFormatType)
    {
        // A read is a single byte, so reversing it changes nothing. For a longer array such as
        // {0x01, 0x02}, the Integer format shows {0x02, 0x01}.
        return dataFormatType switch
        {
            DataFormatType.Integer => bytes.Reverse().ToArray(),
            DataFormatType.UInteger => bytes.Reverse().ToArray(),
            DataFormatType.Float => bytes.Reverse().ToArray(),
            DataFormatType.Hex => bytes,
            DataFormatType.Binary => bytes,
            DataFormatType.String => bytes,
            _ => throw new ArgumentOutOfRangeException(nameof(dataFormatType), dataFormatType, null)
        };
    }

    public byte[] OrderBytesForWrite(byte[] bytes, DataFormatType dataFormatType)
    {
        return dataFormatType switch
        {
            DataFormatType.Integer => bytes.Reverse().ToArray(),
            DataFormatType.UInteger => bytes.Reverse().ToArray(),
            DataFormatType.Float => bytes.Reverse().ToArray(),
            DataFormatType.Hex => bytes,
            DataFormatType.Binary => bytes,
            DataFormatType.String => bytes,
            _ => throw new ArgumentOutOfRangeException(nameof(dataFormatType), dataFormatType, null)
        };
    }
}
