using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Flex.Protocol.Application.ConfigBus;
using Ralrarex.Common.MetaData;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.SensorGeneric;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Flex.RawDataAccessors;

/// <summary>
/// Raw slot access over the config bus; bytes are displayed and written in the slot's order
/// (little-endian, as the config bus variables are read and written).
/// </summary>
public class ConfigBusParameterAccessor : IParameterAccessor
{
    private readonly IConfigBusApplicationLayer _configBusApplicationLayer;
    private readonly IEnumerable<ISensorVariable> _sensorVariables;

    public ConfigBusParameterAccessor(IConfigBusApplicationLayer configBusApplicationLayer, IEnumerable<ISensorVariable> sensorVariables)
    {
        _configBusApplicationLayer = configBusApplicationLayer;
        _sensorVariables = sensorVariables;
    }

    public async Task WriteParameter(int index, int subIndex, byte[] dataBytes)
    {
        await Task.Run(() => _configBusApplicationLayer.WriteSlot(index, (ushort)dataBytes.Length, dataBytes));
    }

    public async Task<byte[]> ReadParameter(int index, int subIndex)
    {
        return await Task.Run(() =>
        {
            // The read length comes from the variable whose address matches the slot, not from the
            // caller.
            var byteCount = GetParameterByteCount(index);
            return _configBusApplicationLayer.ReadSlot((byte)index, byteCount).ToArray();
        });
    }

    public byte[] OrderBytesForDisplay(byte[] bytes, DataFormatType dataFormatType)
    {
        return dataFormatType switch
        {
            DataFormatType.Integer => bytes,
            DataFormatType.UInteger => bytes,
            DataFormatType.Float => bytes,
            DataFormatType.Hex => bytes,
            DataFormatType.Binary => bytes,
            DataFormatType.String => bytes,
            _ => throw new ArgumentOutOfRangeException(nameof(dataFormatType), dataFormatType, null)
        };
    }

    public byte[] OrderBytesForWrite(byte[] bytes, DataFormatType dataFormatType)
    {
        // Display keeps device order, so writing keeps it too: a round trip of 0x12 0x34 writes
        // 0x12 0x34.
        return dataFormatType switch
        {
            DataFormatType.Integer => bytes,
            DataFormatType.UInteger => bytes,
            DataFormatType.Float => bytes,
            DataFormatType.Hex => bytes,
            DataFormatType.Binary => bytes,
            DataFormatType.String => bytes,
            _ => throw new ArgumentOutOfRangeException(nameof(dataFormatType), dataFormatType, null)
        };
    }

    //Byte Length of SlotIndex is returned. FirstOrDefault is used but index is a pk.
    private ushort GetParameterByteCount(int slotIndex)
    {
        // Only the first variable with a matching address is used; later duplicates are ignored.
        var firstOrDefault = _sensorVariables.FirstOrDefault(v=>v.Item.GetValue<AddressMetaData, int>() == slotIndex);
        // An unknown slot reads one byte; a 12-bit variable gives 12 / 8 = 1 byte, so partial
        // bytes are dropped.
        return firstOrDefault == null ? (ushort)1 : (ushort)(firstOrDefault.Item.BitLength / 8);
    }
}
