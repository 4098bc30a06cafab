/*
 * Describes SSC 3's polarity as a long parameter at sub-index 1 of "V_SSC3_Config", with raw
 * values 0 and 1 mapped to the Normal and Inverted states. Sub-indices 2 and 3 of the same
 * variable hold the switch mode and the alignment mode.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.Misc
{
    public class Ssc3PolarityParameter : PolarityParameterBase, ISsc3PolarityParameter
    {
        public Ssc3PolarityParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<Ssc3PolarityParameter>()
                .WithVariableId("V_SSC3_Config")
                .WithSubIndex(1)
                .WithState(0L, States.Normal)
                .WithState(1L, States.Inverted);
        }
    }
}
