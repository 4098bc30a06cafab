/*
 * Exposes individual bits by index. DescribedBitIndices lists the bits that have descriptions, and
 * state is read and written per bit.
 */
using System.Collections.Generic;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.BitField;

public interface IBitFieldParameter : IDeviceParameter
{
    IEnumerable<int> DescribedBitIndices { get; }
    string GetDescriptionForBitIndex(int bitIndex);
    bool GetStateForBitIndex(int bitIndex);
    void SetStateForBitIndex(int bitIndex, bool state);
}
