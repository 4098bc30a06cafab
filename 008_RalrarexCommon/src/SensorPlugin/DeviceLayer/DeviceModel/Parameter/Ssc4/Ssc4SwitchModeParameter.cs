/*
 * Describes SSC 4's switch mode as a long parameter at sub-index 2 of "V_SSC4_Config", next to SSC
 * 4 polarity at sub-index 1. It mirrors the SSC 3 switch mode class and differs only in the
 * variable id.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc
{
    public class Ssc4SwitchModeParameter : SscSwitchModeParameterBase, ISsc4SwitchModeParameter
    {
        /// <summary>
        /// Passes the wrapped parameter to the base; the class keeps no state of its own.
        /// </summary>
        public Ssc4SwitchModeParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<Ssc4SwitchModeParameter>()
                .WithVariableId("V_SSC4_Config")
                .WithSubIndex(2)
                .WithTitle("Switch mode");
        }
    }
}
