/*
 * Float parameter for the current process temperature, read from sub-index 1 of
 * "V_ProcessTemperature" and shown in degrees Celsius.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public class ProcessTemperatureParameter : FloatParameterDecoratorBase, IProcessTemperatureParameter
    {
        public ProcessTemperatureParameter(FloatParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The 2000 ms update interval matches the min and max temperature parameters. No
            // number format is given, so the builder keeps its own value.
            return new FloatParameterBuilder<ProcessTemperatureParameter>
            {
                Id = "V_ProcessTemperature",
                SubIndex = 1,
                Title = "Process temperature",
                Unit = Unit.Celsius,
                UpdateIntervalMs = 2000
            };
        }
    }
}
