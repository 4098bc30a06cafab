/*
 * Describes device temperature in Fahrenheit as a long parameter that wraps a LongParameter. It is
 * configured with chained builder extension calls instead of an object initializer.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Unit = Ralrarex.Common.Utils.Unit;
using NumberFormat = Ralrarex.Common.Utils.NumberFormat;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;

public class DeviceTemperatureFahrenheitParameter : LongParameterDecoratorBase, IDeviceTemperatureFahrenheitParameter
{
    public DeviceTemperatureFahrenheitParameter(LongParameter parameter) : base(parameter)
    {
    }

    public new static IDeviceParameterBuilder GetBuilder()
    {
        // A factor of 0.001 is paired with a one-decimal number format, and the value is refreshed
        // every 1000 ms. No sub-index is set, so the builder's own default value stays in place.
        return new LongParameterBuilder<DeviceTemperatureFahrenheitParameter>()
            .WithVariableId("V_Temperature_F")
            .WithTitle("Device temperature")
            .WithUnit(Unit.Fahrenheit)
            .WithNumberFormat(NumberFormat.OneDecimal)
            .WithFactor(0.001f)
            .WithUpdateIntervalMs(1000);
    }
}
