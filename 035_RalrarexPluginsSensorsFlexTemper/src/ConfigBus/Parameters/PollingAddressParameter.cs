/*
 * Wraps the device's polling address as a long parameter and builds it under the variable
 * PollingAddress. It implements IPollingAddressParameter from the common Flex layer rather than
 * this plugin's own interfaces.
 */
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters;

public class PollingAddressParameter : LongParameterDecoratorBase, IPollingAddressParameter
{
    public PollingAddressParameter(LongParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// The limits are 0 and 63. No unit, factor or number format is given, and the minimum is set
    /// before the maximum.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
        => new LongParameterBuilder<PollingAddressParameter>()
            .WithVariableId("PollingAddress")
            .WithTitle("Polling address")
            .WithMinLimit(0)
            .WithMaxLimit(63);
}
