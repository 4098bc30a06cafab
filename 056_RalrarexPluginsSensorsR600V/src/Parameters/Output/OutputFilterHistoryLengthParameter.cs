/*
 * Defines the output filter history length as a long parameter with no unit, limited to the range
 * 1 through 32.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.R600V.Parameters.Output
{
    public class OutputFilterHistoryLengthParameter : LongParameterDecoratorBase
    {
        public OutputFilterHistoryLengthParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// The floor is 1 rather than 0, so the limits exclude an empty history. The ceiling of 32
        /// is the same as for the cycle count parameter.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() =>
            new LongParameterBuilder<OutputFilterHistoryLengthParameter>()
                .WithVariableId("ALGO Filter history length")
                .WithTitle("History length")
                .WithMinLimit(1)
                .WithMaxLimit(32);
    }
}
