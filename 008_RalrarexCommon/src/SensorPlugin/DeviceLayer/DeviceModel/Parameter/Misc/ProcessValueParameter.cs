/*
 * Long parameter for the process value at sub-index 1 of "V_PV1", configured through the fluent
 * builder chain.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValue
{
    public class ProcessValueParameter : LongParameterDecoratorBase, IProcessValueParameter
    {
        public ProcessValueParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Refreshed at 1000 ms, the same rate as the physical input signal. No unit is
            // attached here.
            return new LongParameterBuilder<ProcessValueParameter>()
                .WithVariableId("V_PV1")
                .WithSubIndex(1)
                .WithUpdateIntervalMs(1000)
                .WithTitle("Process value");
        }
    }
}
