/*
 * Defines the SSC2 switch mode as a long parameter on sub-index 2 of V_SSC2_Config, between the
 * polarity at 1 and the alignment mode at 3.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc
{
    public class Ssc2SwitchModeParameter : SscSwitchModeParameterBase, ISsc2SwitchModeParameter
    {
        public Ssc2SwitchModeParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Sets only the variable, slot and title. Unlike the polarity and alignment builders on
        /// the same variable, it registers no states.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<Ssc2SwitchModeParameter>()
            .WithVariableId("V_SSC2_Config")
            .WithSubIndex(2)
            .WithTitle("Switch mode");
    }
}
