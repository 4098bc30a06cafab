/*
 * Float parameter for the maximum process temperature, read from sub-index 5 of
 * "V_Process_Temperature". Its minimum counterpart uses sub-index 4 of the same variable.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public class ProcessMaxTemperatureParameter : FloatParameterDecoratorBase, IProcessMaxTemperatureParameter
    {
        public ProcessMaxTemperatureParameter(FloatParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Shown in degrees Celsius with a 2000 ms update interval. No number format is set
            // here, unlike the power-supply voltage parameters.
            return new FloatParameterBuilder<ProcessMaxTemperatureParameter>
            {
                Id = "V_Process_Temperature",
                SubIndex = 5,
                Title = "Process temperature max",
                Unit = Unit.Celsius,
                UpdateIntervalMs = 2000
            };
        }
    }
}
