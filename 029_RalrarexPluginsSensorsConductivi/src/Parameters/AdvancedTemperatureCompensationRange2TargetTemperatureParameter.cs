/*
 * Decorates a long parameter holding the range-2 target temperature. It shares the variable id of
 * the range-2 coefficient but uses sub-index 3, and a 0.01 factor is set on its builder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    public class
        AdvancedTemperatureCompensationRange2TargetTemperatureParameter : LongParameterDecoratorBase,
            IAdvancedTemperatureCompensationRange2TargetTemperatureParameter
    {
        public AdvancedTemperatureCompensationRange2TargetTemperatureParameter(LongParameter parameter) : base(
            parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            var builder = new LongParameterBuilder<AdvancedTemperatureCompensationRange2TargetTemperatureParameter>();

            // With the 0.01 factor, a raw long of 1850 corresponds to 18.50, provided the factor
            // multiplies the raw value. Sub-index 3 keeps this entry apart from the float at
            // sub-index 1.
            return builder
                .WithVariableId("V_Cond_Input_Temp_Comp_Rng2")
                .WithSubIndex(3)
                .WithFactor(0.01)
                .WithTitle("Target temperature");
        }
    }
}
