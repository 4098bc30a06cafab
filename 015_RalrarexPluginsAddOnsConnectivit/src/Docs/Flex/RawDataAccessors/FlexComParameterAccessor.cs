/*
 * Maps raw parameter reads and writes onto FlexCom application-layer calls. The read instruction,
 * which starts as A2, and the DC byte count are state that the view model changes through the
 * setters. ReadParameter uses whatever values are set when it runs. All device calls run on the
 * thread pool.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Ralrarex.Common.Flex.Protocol.Application.FlexCom;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.Flex.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.SensorGeneric;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Flex.RawDataAccessors;

public class FlexComParameterAccessor : IParameterAccessor
{
    protected readonly IFlexComApplicationLayer _applicationLayer;
    private int _bytesToRead;

    public FlexComParameterAccessor(IFlexComApplicationLayer applicationLayer)
    {
        _applicationLayer = applicationLayer;
        ReadInstruction = FlexComReadInstructions.A2;
    }

    public FlexComReadInstructions ReadInstruction { get; private set; }

    public async Task WriteParameter(int index, int subIndex, byte[] dataBytes)
    {
        if (dataBytes.Length != 2)
        {
            throw new InvalidOperationException("Data does not contain exactly 2 bytes");
        }
            
        // Worked example: {0x2A, 0x00} becomes 42 (little-endian). That gives the ASCII text "42",
        // which the helper pads to three bytes before it is sent to the given index.
        var value = BitConverter.ToUInt16(dataBytes.Concat(new byte[] { 0x00 }).ToArray(), 0);
        var valueBytes = Encoding.ASCII.GetBytes(value.ToString());
        var paddedBytes = FlexComHelpers.PadLeft(valueBytes, 3);
            
        await Task.Run(() => _applicationLayer.WriteFlash_A1((byte)index, paddedBytes));
    }

    public async Task<byte[]> ReadParameter(int addressSpace, int address)
    {
        // A2 and A8 use only the address space; DC also uses the address and the stored byte
        // count. The byte casts keep only the low 8 bits, so 300 becomes 44. An unrecognised
        // instruction returns null.
        return ReadInstruction switch
        {
            FlexComReadInstructions.A2 => await Task.Run(() => _applicationLayer.ReadFlash_A2((byte)addressSpace)),
            FlexComReadInstructions.A8 => await Task.Run(() => _applicationLayer.ReadRam_A8((byte)addressSpace)),
            FlexComReadInstructions.DC => await Task.Run(() => _applicationLayer.DataCollect_DC((byte)_bytesToRead, (byte)addressSpace, (ushort)address)),
            _ => null
        };
    }

    public byte[] OrderBytesForDisplay(byte[] bytes, DataFormatType dataFormatType)
    {
        return bytes;
    }

    public byte[] OrderBytesForWrite(byte[] bytes, DataFormatType dataFormatType)
    {
        // Writes get a copy of the array, while display returns the same array unchanged.
        return bytes.ToArray();
    }

    public void SetReadOperation(FlexComReadInstructions readInstruction)
    {
        ReadInstruction = readInstruction;
    }

    public void SetBytesToRead(int bytesToRead)
    {
        _bytesToRead = bytesToRead;
    }
}
