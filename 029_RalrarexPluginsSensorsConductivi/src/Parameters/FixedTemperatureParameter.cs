/*
 * Wraps a LongParameter as the fixed-temperature setting; GetBuilder gives its variable,
 * sub-index, factor and title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;


namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

public class FixedTemperatureParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IFixedTemperatureParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        // Unlike the sibling parameters, this builder passes a factor, 0.01; it reads sub-index 2
        // of V_Input_Advanced, whose sub-index 3 holds the force-range parameter.
        return new LongParameterBuilder<FixedTemperatureParameter>()
            .WithVariableId("V_Input_Advanced")
            .WithSubIndex(2)
            .WithFactor(0.01)
            .WithTitle("Fixed temperature");
    }
}
