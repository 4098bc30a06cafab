/*
 * Defines the device's CAN default address as a long parameter decorator, exposed under the J1939
 * default address interface.
 */
using Ralrarex.Common.J1939.Device.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.R600V.Parameters.Address;

public class DefaultAddressParameter : LongParameterDecoratorBase, IJ1939DefaultAddressParameter
{
    public DefaultAddressParameter(LongParameter parameter) : base(parameter) { }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Each call returns a new builder for variable "CAN Dev Default Address", with a min limit
        // of 128 and a max limit of 209.
        return new LongParameterBuilder<DefaultAddressParameter>()
            .WithVariableId("CAN Dev Default Address")
            .WithTitle("Default device address")
            .WithMaxLimit(209d)
            .WithMinLimit(128d);
    }
}
