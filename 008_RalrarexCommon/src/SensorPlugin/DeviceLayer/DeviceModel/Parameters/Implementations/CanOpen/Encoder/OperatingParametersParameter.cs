using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.BitField;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;

/// <summary>
/// The operating parameters of an encoder (object 6000h of CiA 406) as a bit field: bit 0 the code
/// sequence (counting direction), bit 2 the scaling function.
/// </summary>
public class OperatingParametersParameter(BitFieldParameter parameter)
    : BitFieldParameter(parameter.VariableId, parameter.SubIndex, BitDescriptions, parameter.CyclicUpdateTimeMs), IOperatingParametersParameter
{
    public const int CodeSequenceBit = 0;
    public const int ScalingBit = 2;

    private static readonly IList<BitDescription> BitDescriptions =
    [
        new(CodeSequenceBit, "Code sequence (counter-clockwise)"), new(ScalingBit, "Scaling function")
    ];

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new BitFieldParameterBuilder<OperatingParametersParameter>
        {
            Id = "6000_Operating parameters", Title = "Operating parameters"
        };
    }
}
