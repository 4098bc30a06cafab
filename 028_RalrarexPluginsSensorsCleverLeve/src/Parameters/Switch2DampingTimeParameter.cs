/*
 * Describes switch 2's damping time as a long value. It inherits value handling from
 * DampingTimeValueParameterBase and implements ISsc2ResponseDelayParameter from the shared SSC2
 * response-delay namespace.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.ResponseDelay;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public class Switch2DampingTimeParameter(LongParameter parameter) : DampingTimeValueParameterBase(parameter), ISsc2ResponseDelayParameter
{
    /// <summary>
    /// Declaring this static method new hides the base builder, so the type named at the call site
    /// decides which builder is returned. This one targets sub-index 12 of V_Switch_Respone_Delay.
    /// </summary>
    public new static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<Switch2DampingTimeParameter>()
            .WithVariableId("V_Switch_Respone_Delay")
            .WithSubIndex(12);
}
