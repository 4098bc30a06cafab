/*
 * Wraps a long device parameter as the measurement mode and maps the raw mode values read from the
 * operation modes variable to named states with display text. The enum only names the modes; the
 * builder decides which device value means which mode.
 */
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.OTxxx.Parameter
{
    public class MeasurementModeStateParameter : LongParameterDecoratorBase, IMeasurementModeStateParameter
    {
        /// <summary>
        /// The enum's own numbers are not the device values: Standard is enum 0 but device value 1.
        /// </summary>
        public enum States
        {
            [Description("Standard")]
            Standard,

            [Description("Fast")]
            Fast,

            [Description("Long range")]
            LongRange
        }

        public MeasurementModeStateParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Returns parameter builder for this parameter type
        /// </summary>
        /// <returns>Paramter builder</returns>
        public static IDeviceParameterBuilder GetBuilder()
        {
            // Raw 0, 1 and 6 map to Fast, Standard and Long range; no state is defined for 2 to 5,
            // so a device reporting 6 shows Long range.
            var builder = new LongParameterBuilder<MeasurementModeStateParameter>()
                .WithVariableId("V_OperationModes")
                .WithSubIndex(1)
                .WithTitle("Measurement mode")
                .WithState(0L, States.Fast)
                .WithState(1L, States.Standard)
                .WithState(6L, States.LongRange);

            return builder;
        }
    }
}
