/*
 * Defines the output filter cycle count as a long parameter with no unit, limited to the range 0
 * through 32.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.R600V.Parameters.Output
{
    public class OutputFilterCyclesParameter : LongParameterDecoratorBase
    {
        public OutputFilterCyclesParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// The device variable is the max gap count, but the title shown is Number of cycles. Zero
        /// is allowed, and the upper limit of 32 matches the history length maximum.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() =>
            new LongParameterBuilder<OutputFilterCyclesParameter>()
                .WithVariableId("ALGO Filter max gap count")
                .WithTitle("Number of cycles")
                .WithMinLimit(0)
                .WithMaxLimit(32);
    }
}
