/*
 * Exposes the value of V_CurrentSignalReduction as a long parameter shown in percent and titled
 * Relative signal. Apart from the builder, the class only hands the wrapped parameter to its
 * decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public class RelativeSignalParameter : LongParameterDecoratorBase,
        IRelativeSignalParameter
    {
        public RelativeSignalParameter(LongParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Unlike most parameters beside it, this builder sets no sub-index, so the variable is
            // addressed by its id alone.
            return new LongParameterBuilder<RelativeSignalParameter>()
                .WithVariableId("V_CurrentSignalReduction")
                .WithUnit(Unit.Percentage)
                .WithTitle("Relative signal");
        }
    }
}
