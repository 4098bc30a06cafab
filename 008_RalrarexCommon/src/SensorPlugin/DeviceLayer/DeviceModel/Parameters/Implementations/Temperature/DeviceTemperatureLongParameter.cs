/*
 * Wraps a LongParameter as the device temperature reading and supplies a builder that sets its
 * variable id, sub-index, title, Celsius unit and 1000 ms update interval.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;

public class DeviceTemperatureLongParameter : LongParameterDecoratorBase, IDeviceTemperatureLongParameter
{
    public DeviceTemperatureLongParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // This uses the same variable id and sub-index as DeviceTemperatureParameter, so the two
        // differ only in value type and in the number format set there.
        return new LongParameterBuilder<DeviceTemperatureLongParameter>()
                .WithVariableId("V_DeviceTemperature")
                .WithSubIndex(1)
                .WithTitle("Device temperature")
                .WithUnit(Unit.Celsius)
                .WithUpdateIntervalMs(1000);
    }
}
