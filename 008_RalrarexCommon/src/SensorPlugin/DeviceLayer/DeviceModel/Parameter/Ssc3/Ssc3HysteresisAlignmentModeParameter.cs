/*
 * Describes SSC 3's hysteresis alignment mode as a long parameter at sub-index 3 of
 * "V_SSC3_Config". Each accepted raw value maps to a named state, and that mapping lives only in
 * the builder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.Hysteresis
{
    public class Ssc3HysteresisAlignmentModeParameter : SscHysteresisAlignmentModeParameterBase,
        ISsc3HysteresisAlignmentModeParameter
    {
        public Ssc3HysteresisAlignmentModeParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<Ssc3HysteresisAlignmentModeParameter>()
                .WithVariableId("V_SSC3_Config")
                .WithSubIndex(3)
                .WithTitle("Alignment mode")
                .WithState(1L, States.LeftAligned)
                .WithState(2L, States.CenterAligned)
                .WithState(3L, States.RightAligned);
        }
    }
}
