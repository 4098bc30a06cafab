/*
 * Defines the SSC2 polarity as a long parameter on sub-index 1 of V_SSC2_Config. It derives from
 * PolarityParameterBase, whose States supply the names used in the builder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using static Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc.PolarityParameterBase.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc
{
    public class Ssc2PolarityParameter : PolarityParameterBase, ISsc2PolarityParameter
    {
        public Ssc2PolarityParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Raw 0 is Normal and raw 1 is Inverted. Ssc1ConfigLogicSwitchParameter uses the same two
        /// numbers, but on V_NoNcSwitch sub-index 91 and with its own States enum.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<Ssc2PolarityParameter>()
            .WithTitle("Polarity")
            .WithVariableId("V_SSC2_Config")
            .WithSubIndex(1)
            .WithState(0, Normal)
            .WithState(1, Inverted);
    }
}
