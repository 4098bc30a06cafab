/*
 * Defines the output filter time constant as a long parameter in milliseconds, limited to the
 * range 0 to 1,000,000.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.R600V.Parameters.Output
{
    public class OutputFilterConstantParameter : LongParameterDecoratorBase
    {
        public OutputFilterConstantParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// At one millisecond per step, the upper limit of 1,000,000 ms equals 1000 seconds. The
        /// lower limit of 0 is accepted here, unlike the history length, whose floor is 1.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() =>
            new LongParameterBuilder<OutputFilterConstantParameter>()
                .WithVariableId("ALGO Filter Time constant")
                .WithTitle("Time constant")
                .WithUnit(Unit.Millisecond)
                .WithMinLimit(0)
                .WithMaxLimit(1000000);
    }
}
