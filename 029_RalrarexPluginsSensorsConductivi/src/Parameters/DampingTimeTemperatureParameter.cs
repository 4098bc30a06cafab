/*
 * Declares the temperature damping time as a long parameter wrapping the LongParameter given to
 * its constructor; static GetBuilder returns the builder that locates and labels it.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

public class DampingTimeTemperatureParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IDampingTimeTemperatureParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        // Same variable as the conductivity damping time; only sub-index 32 instead of 22 tells
        // the two apart.
        return new LongParameterBuilder<DampingTimeTemperatureParameter>()
            .WithVariableId("V_Switch_Response_Delay")
            .WithSubIndex(32)
            .WithTitle("Damping time temperature");
    }
}
