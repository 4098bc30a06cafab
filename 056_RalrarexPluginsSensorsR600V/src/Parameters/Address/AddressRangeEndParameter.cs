/*
 * Declares the highest device address setting as a long parameter wrapper that also fills the
 * J1939 address range end role, with limits of 128 and 209.
 */
using Ralrarex.Common.J1939.Device.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.R600V.Parameters.Address;

public class AddressRangeEndParameter : LongParameterDecoratorBase, IJ1939AddressRangeEndParameter
{
    public AddressRangeEndParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    /// <summary>
    /// The limits match the range start parameter, so both ends of the address range are picked
    /// from the same span.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<AddressRangeEndParameter>()
             .WithVariableId("CAN Dev Address Range End")
             .WithTitle("Highest device address")
             .WithMaxLimit(209)
             .WithMinLimit(128);
}
