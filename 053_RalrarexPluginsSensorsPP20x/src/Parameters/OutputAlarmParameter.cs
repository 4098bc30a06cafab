using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.PP20x.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.PP20x.Parameters
{
    /// <summary>
    /// OutputAlarmParameter represents the measurement value which is output when a wire breakage occurs.
    /// </summary>
    public class OutputAlarmParameter : PressureLimitParameterBase, IOutputAlarmParameter
    {
        /// <summary>
        /// The UI range is fixed at 4..20 regardless of the selected output type, so a voltage
        /// output is still shown on a 4..20 scale here.
        /// </summary>
        public OutputAlarmParameter(Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long.LongParameter parameter) : base(parameter) => UiLimiter = new NumericLimiter(4, 20);

        /// <summary>
        /// Use it to setup your parameter.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() =>
            new LongParameterBuilder<OutputAlarmParameter>()
                .WithVariableId("Wirebreak_Output")
                .WithTitle("Failure alarm");
    }
}
