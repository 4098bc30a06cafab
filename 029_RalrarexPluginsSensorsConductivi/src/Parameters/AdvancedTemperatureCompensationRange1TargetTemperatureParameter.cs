/*
 * Wraps a long device parameter titled "Target temperature". It reads sub-index 3 of the same
 * variable id whose sub-index 1 holds the range-1 float coefficient, and its builder carries a
 * factor of 0.01.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    public class
        AdvancedTemperatureCompensationRange1TargetTemperatureParameter : LongParameterDecoratorBase,
            IAdvancedTemperatureCompensationRange1TargetTemperatureParameter
    {
        public AdvancedTemperatureCompensationRange1TargetTemperatureParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            var builder = new LongParameterBuilder<AdvancedTemperatureCompensationRange1TargetTemperatureParameter>();

            // The 0.01 factor is recorded with the raw long. If the scaling multiplies, a stored
            // 2500 displays as 25.00.
            return builder
                .WithVariableId("V_Cond_Input_Temp_Comp_Rng1")
                .WithSubIndex(3)
                .WithFactor(0.01)
                .WithTitle("Target temperature");
        }
    }
}
