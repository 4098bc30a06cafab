/*
 * Declares the lowest device address setting as a long parameter wrapper that also fills the J1939
 * address range start role.
 */
using Ralrarex.Common.J1939.Device.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.R600V.Parameters.Address;

public class AddressRangeStartParameter : LongParameterDecoratorBase, IJ1939AddressRangeStartParameter
{
    public AddressRangeStartParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    /// <summary>
    /// GetBuilder only describes the parameter: its variable id, its title and the same 128 and 209
    /// limits that the range end parameter uses.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<AddressRangeStartParameter>()
             .WithVariableId("CAN Dev Address Range Start")
             .WithTitle("Lowest device address")
             .WithMaxLimit(209)
             .WithMinLimit(128);
}
