/*
 * Describes the SSC2 hysteresis alignment mode as a long parameter on sub-index 3 of
 * V_SSC2_Config. On that variable, sub-index 1 holds the SSC2 polarity and sub-index 2 the switch
 * mode.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc;
using static Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.SscHysteresisAlignmentModeParameterBase.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Hysteresis
{
    public class Ssc2HysteresisAlignmentModeParameter : SscHysteresisAlignmentModeParameterBase, ISsc2HysteresisAlignmentModeParameter
    {
        public Ssc2HysteresisAlignmentModeParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Uses the same state table as SSC1, with raw 1, 2 and 3 becoming left, center and right
        /// alignment. The names come from the statically imported
        /// SscHysteresisAlignmentModeParameterBase.States.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<Ssc2HysteresisAlignmentModeParameter>()
            .WithVariableId("V_SSC2_Config")
            .WithSubIndex(3)
            .WithTitle("Alignment mode")
            .WithState(1, LeftAligned)
            .WithState(2, CenterAligned)
            .WithState(3, RightAligned);
    }
}
