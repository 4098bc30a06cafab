/*
 * Wraps the device's Zero_Pressure_Level variable as a pressure limit, so it gets the same UI
 * limiter, change event and display mapping as the lower and upper limit parameters; only its
 * builder's variable id and title differ.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.PP20x.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.PP20x.Parameters
{
    public class ZeroPressureLevelParameter : PressureLimitParameterBase,
        IZeroPressureLevelParameter
    {
        public ZeroPressureLevelParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<ZeroPressureLevelParameter>()
                .WithVariableId("Zero_Pressure_Level")
                .WithTitle("Zero pressure level");
        }
    }
}
