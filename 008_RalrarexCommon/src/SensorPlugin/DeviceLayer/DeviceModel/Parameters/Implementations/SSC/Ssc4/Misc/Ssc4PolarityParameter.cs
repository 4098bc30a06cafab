/*
 * Exposes the SSC4 polarity setting, read from sub-index 1 of "V_SSC4_Config". It is built on
 * PolarityParameterBase, and the constructor only forwards the LongParameter to it.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc
{
    public class Ssc4PolarityParameter : PolarityParameterBase, ISsc4PolarityParameter
    {
        public Ssc4PolarityParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// The builder maps raw 0 to Normal and raw 1 to Inverted. No other raw values are mapped
        /// here, so the two states cover every value this file names.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<Ssc4PolarityParameter>()
                .WithVariableId("V_SSC4_Config")
                .WithSubIndex(1)
                .WithTitle("Polarity")
                .WithState(0, States.Normal)
                .WithState(1, States.Inverted);
        }
    }
}
