/*
 * Exposes the value of V_RelativeSignalStrength as a long parameter shown in percent and titled
 * Relative signal strength. Apart from the builder, the class only hands the wrapped parameter to
 * its decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public class RelativeSignalStrengthParameter : LongParameterDecoratorBase,
        IRelativeSignalStrengthParameter
    {
        public RelativeSignalStrengthParameter(LongParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // As with the relative signal, no sub-index is set, so only the variable id addresses
            // the value.
            return new LongParameterBuilder<RelativeSignalStrengthParameter>()
                .WithVariableId("V_RelativeSignalStrength")
                .WithUnit(Unit.Percentage)
                .WithTitle("Relative signal strength");
        }
    }
}
