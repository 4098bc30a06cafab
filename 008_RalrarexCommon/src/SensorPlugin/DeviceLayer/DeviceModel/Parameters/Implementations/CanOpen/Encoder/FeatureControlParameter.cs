using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.BitField;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;

/// <summary>
/// The manufacturer's feature switches of an encoder as a bit field: bit 0 keeps the direction out
/// of the speed, bit 3 restarts the device on bus off (as the encoder groups name them). The
/// object's index is not in the code; it is this program's own choice.
/// </summary>
public class FeatureControlParameter(BitFieldParameter parameter)
    : BitFieldParameter(parameter.VariableId, parameter.SubIndex, BitDescriptions, parameter.CyclicUpdateTimeMs)
{
    private static readonly IList<BitDescription> BitDescriptions =
    [
        new(0, "Ignore direction for speed"), new(3, "Restart on bus off")
    ];

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new BitFieldParameterBuilder<FeatureControlParameter>
        {
            Id = "2000_Feature control", Title = "Feature control"
        };
    }
}
