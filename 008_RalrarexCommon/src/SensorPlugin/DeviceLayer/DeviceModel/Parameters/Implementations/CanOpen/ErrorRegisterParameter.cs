using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.BitField;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen;

/// <summary>
/// The error register (object 1001h) of a CANopen device as a bit field, one bit per error class
/// of CiA 301 (bit 6 is reserved); the error register group shows one indicator per bit.
/// </summary>
public class ErrorRegisterParameter(BitFieldParameter parameter)
    : BitFieldParameter(parameter.VariableId, parameter.SubIndex, BitDescriptions, parameter.CyclicUpdateTimeMs)
{
    private static readonly IList<BitDescription> BitDescriptions =
    [
        new(0, "Generic error"), new(1, "Current error"), new(2, "Voltage error"), new(3, "Temperature error"),
        new(4, "Communication error"), new(5, "Device profile specific error"), new(7, "Manufacturer-specific error")
    ];

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new BitFieldParameterBuilder<ErrorRegisterParameter>
        {
            Id = "1001_Error register", Title = "Error register"
        };
    }
}
