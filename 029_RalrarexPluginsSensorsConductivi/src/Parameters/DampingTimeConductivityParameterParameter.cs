/*
 * Declares the conductivity damping time as a long parameter wrapping the LongParameter given to
 * its constructor; static GetBuilder supplies the builder that locates and labels it on the
 * device.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

public class DampingTimeConductivityParameterParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IDampingTimeConductivityParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        // Sub-index 22 is what separates this from the temperature damping time, which uses the
        // same variable V_Switch_Response_Delay.
        return new LongParameterBuilder<DampingTimeConductivityParameterParameter>()
            .WithVariableId("V_Switch_Response_Delay")
            .WithSubIndex(22)
            .WithTitle("Damping time conductivity");
    }
}
