/*
 * Describes the Ssc1 switch mode as a long parameter built on SscSwitchModeParameterBase; the
 * class adds only a constructor and its builder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc
{
    public class Ssc1SwitchModeParameter : SscSwitchModeParameterBase, ISsc1SwitchModeParameter
    {
        public Ssc1SwitchModeParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Subindex 2 of V_SSC1_Config, beside polarity at subindex 1; this builder attaches no
            // states, unit or limits.
            return new LongParameterBuilder<Ssc1SwitchModeParameter>().WithVariableId("V_SSC1_Config")
                                                                        .WithSubIndex(2)
                                                                        .WithTitle("Switch mode");
        }
    }
}
