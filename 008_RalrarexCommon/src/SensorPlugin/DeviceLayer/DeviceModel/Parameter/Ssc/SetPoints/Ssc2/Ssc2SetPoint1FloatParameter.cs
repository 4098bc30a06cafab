/*
 * Wraps a float parameter as switch point 1 and supplies a builder that places it within a
 * variable it shares with switch point 2.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints
{
    /// <summary>
    /// Float switch point 1 of channel two, at the sub-index the long-valued
    /// <see cref="Ssc2SetPoint1Parameter"/> reads.
    /// </summary>
    public class Ssc2SetPoint1FloatParameter : FloatParameterDecoratorBase, ISsc2SetPoint1FloatParameter
    {
        /// <summary>
        /// Passes the wrapped float parameter to the decorator base and adds no state of its own.
        /// </summary>
        public Ssc2SetPoint1FloatParameter(FloatParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Sub-index 1 is all that separates this entry from switch point 2, which uses the same
        /// variable id with sub-index 2.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new FloatParameterBuilder<Ssc2SetPoint1FloatParameter>()
            .WithVariableId("V_SSC2_Setpoints")
            .WithSubIndex(1)
            .WithTitle("Switch point 1");
    }
}
