/*
 * Wraps a float parameter as switch point 2 and supplies a builder that places it within a
 * variable it shares with switch point 1.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints
{
    /// <summary>
    /// Float switch point 2 of channel two, at the sub-index the long-valued
    /// <see cref="Ssc2SetPoint2Parameter"/> reads.
    /// </summary>
    public class Ssc2SetPoint2FloatParameter : FloatParameterDecoratorBase, ISsc2SetPoint2FloatParameter
    {
        /// <summary>
        /// Passes the wrapped float parameter to the decorator base and adds no state of its own.
        /// </summary>
        public Ssc2SetPoint2FloatParameter(FloatParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Sub-index 2 is all that separates this entry from switch point 1, which uses the same
        /// variable id with sub-index 1.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new FloatParameterBuilder<Ssc2SetPoint2FloatParameter>()
            .WithVariableId("V_SSC2_Setpoints")
            .WithSubIndex(2)
            .WithTitle("Switch point 2");
    }
}
