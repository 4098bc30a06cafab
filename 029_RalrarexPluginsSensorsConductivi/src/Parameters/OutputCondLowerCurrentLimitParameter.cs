/*
 * Describes the lower current limit as an integer device parameter in milliamperes: the class
 * decorates a LongParameter, and its static GetBuilder returns a new LongParameterBuilder preset
 * with variable "V_Cond_Current_Limit", sub-index 1, unit, a 0.001 factor and title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    /// <summary>
    /// Unlike the concentration parameters, this one wraps a LongParameter, so the stored value is
    /// a whole number; the decorator base carries all of its behaviour.
    /// </summary>
    public class OutputCondLowerCurrentLimitParameter : LongParameterDecoratorBase, IOutputCondLowerCurrentLimitParameter
    {
        public OutputCondLowerCurrentLimitParameter(LongParameter parameter)
            : base(parameter)
        {
        }

        /// <summary>
        /// Being static, it can be called before any instance exists, and each call creates a new
        /// builder.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            // Sub-index 1 of "V_Cond_Current_Limit" is the lower limit. The 0.001 factor turns the
            // stored whole number of microamperes into the displayed milliamperes, so the two
            // differ a thousandfold.
            return new LongParameterBuilder<OutputCondLowerCurrentLimitParameter>().WithVariableId("V_Cond_Current_Limit")
                                                                                   .WithSubIndex(1)
                                                                                   .WithUnit(Unit.Milliampere)
                                                                                   .WithFactor(0.001)
                                                                                   .WithTitle("Lower current limit");
        }
    }
}
