/*
 * Exposes the CPU temperature as a float parameter from V_CpuTemperature at sub-index 1.
 * GetBuilder configures the builder, and the constructor wraps the built float parameter in the
 * decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public class CpuTemperatureParameter : FloatParameterDecoratorBase,
        ICpuTemperatureParameter
    {
        public CpuTemperatureParameter(FloatParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The value is in Celsius and refreshes every 2000 ms. The device temperature, by
            // contrast, is a long read from V_DeviceTemperature every 1000 ms.
            var builder = new FloatParameterBuilder<CpuTemperatureParameter>
            {
                Id = "V_CpuTemperature",
                SubIndex = 1,
                Title = "CPU temperature",
                UpdateIntervalMs = 2000,
                Unit = Unit.Celsius,
            };
            return builder;
        }
    }
}
