/*
 * Describes the Ssc1 polarity as a long parameter with two states, built on PolarityParameterBase.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc
{
    public class Ssc1PolarityParameter : PolarityParameterBase, ISsc1PolarityParameter
    {
        public Ssc1PolarityParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Subindex 1 of V_SSC1_Config, shared with Ssc1SwitchModeParameter at subindex 2. Raw
            // 0 is Normal and raw 1 is Inverted, both from a States type not declared in this
            // class.
            return new LongParameterBuilder<Ssc1PolarityParameter>().WithVariableId("V_SSC1_Config")
                .WithSubIndex(1)
                .WithTitle("Polarity")
                .WithState(
                    0,
                    States.Normal)
                .WithState(
                    1,
                    States.Inverted);
        }
    }
}
