/*
 * Describes SSC 4's polarity as a long parameter at sub-index 1 of "V_SSC4_Config", titled
 * "Polarity", with raw 0 as Normal and raw 1 as Inverted. It matches the SSC 3 polarity class
 * except for the variable id and the title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Led;
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc4
{
    public class Ssc4PolarityParameter : PolarityParameterBase, ISsc4PolarityParameter
    {
        public Ssc4PolarityParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<Ssc4PolarityParameter>()
                .WithVariableId("V_SSC4_Config")
                .WithSubIndex(1)
                .WithTitle("Polarity")
                .WithState(0L, States.Normal)
                .WithState(1L, States.Inverted);
        }
    }
}
