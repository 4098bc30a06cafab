/*
 * Presents the device's error current as a long parameter in milliamperes. GetBuilder binds it to
 * its variable id at sub-index 3 and pairs a factor of 0.001 with three-decimal formatting.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Pxxx.Parameters
{
    /// <summary>
    /// Device model key and typed access for <see cref="ErrorCurrentParameter"/>.
    /// </summary>
    public interface IErrorCurrentParameter : ILongParameter
    {
    }

    public class ErrorCurrentParameter : LongParameterDecoratorBase, IErrorCurrentParameter
    {
        public ErrorCurrentParameter(ILongParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The factor 0.001 and the three decimals fit together: if the factor multiplies the
            // stored integer, 3600 becomes 3.600 mA, so each stored unit is one step in the last
            // shown digit.
            return new LongParameterBuilder<ErrorCurrentParameter>()
                .WithVariableId("V_Error_Current")
                .WithSubIndex(3)
                .WithTitle("Error current")
                .WithUnit(Unit.Milliampere)
                .WithFactor(0.001)
                .WithNumberFormat(NumberFormat.ThreeDecimal)
                ;
        }
    }
}
