using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    /// <inheritdoc />
    public class OutputLowerCurrentLimitParameter : LongParameterDecoratorBase, IOutputLowerCurrentLimitParameter
    {
        /// <inheritdoc />
        public OutputLowerCurrentLimitParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Gets parameter builder
        /// </summary>
        /// <returns>A parameter builder</returns>
        public static IDeviceParameterBuilder GetBuilder()
        {
            // With a factor of 0.001 a raw device value of 3600 scales to 3.6, assuming the factor
            // multiplies the raw value; the unit set here is milliamperes, as in the fixed-value
            // states.
            return new LongParameterBuilder<OutputLowerCurrentLimitParameter>()
                .WithVariableId("V_Current_Limit")
                .WithSubIndex(1)
                .WithUnit(Unit.Milliampere)
                .WithFactor(0.001)
                .WithTitle("Lower current limit");
        }
    }
}
