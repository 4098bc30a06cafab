/*
 * Float parameter for the minimum process temperature, read from sub-index 4 of
 * "V_Process_Temperature". Its maximum counterpart uses sub-index 5 of the same variable.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public class ProcessMinTemperatureParameter : FloatParameterDecoratorBase, IProcessMinTemperatureParameter
    {
        public ProcessMinTemperatureParameter(FloatParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Shown in degrees Celsius with a 2000 ms update interval, the same as the maximum. No
            // number format is set here.
            return new FloatParameterBuilder<ProcessMinTemperatureParameter>
            {
                Id = "V_Process_Temperature",
                SubIndex = 4,
                Title = "Process temperature min",
                Unit = Unit.Celsius,
                UpdateIntervalMs = 2000
            };
        }
    }
}
