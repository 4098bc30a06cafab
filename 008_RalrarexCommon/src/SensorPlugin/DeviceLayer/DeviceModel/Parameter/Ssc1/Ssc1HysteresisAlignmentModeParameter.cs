/*
 * Describes the SSC1 hysteresis alignment mode as a long parameter on sub-index 3 of
 * V_SSC1_Config, which is the same sub-index the SSC2 version uses on V_SSC2_Config. GetBuilder
 * supplies the variable, slot, title and state table, and the constructor wraps the LongParameter
 * built from it.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc;
using static Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.SscHysteresisAlignmentModeParameterBase.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Hysteresis
{
    public class Ssc1HysteresisAlignmentModeParameter : SscHysteresisAlignmentModeParameterBase, ISsc1HysteresisAlignmentModeParameter
    {
        public Ssc1HysteresisAlignmentModeParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Raw values 1, 2 and 3 map to left, center and right alignment. No state is registered
        /// for 0.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<Ssc1HysteresisAlignmentModeParameter>()
            .WithVariableId("V_SSC1_Config")
            .WithSubIndex(3)
            .WithTitle("Alignment mode")
            .WithState(1, LeftAligned)
            .WithState(2, CenterAligned)
            .WithState(3, RightAligned);
    }
}
