/*
 * Describes SSC 3's switch mode as a long parameter at sub-index 2 of "V_SSC3_Config", between
 * polarity at 1 and alignment mode at 3. Unlike polarity, this builder maps no raw values to
 * states.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.Misc
{
    public class Ssc3SwitchModeParameter : SscSwitchModeParameterBase, ISsc3SwitchModeParameter
    {
        /// <summary>
        /// Passes the wrapped parameter to the base; the class keeps no state of its own.
        /// </summary>
        public Ssc3SwitchModeParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<Ssc3SwitchModeParameter>()
                .WithVariableId("V_SSC3_Config")
                .WithSubIndex(2)
                .WithTitle("Switch mode");
        }
    }
}
