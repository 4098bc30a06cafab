/*
 * Wraps the stored alarm output signal as a long with a factor of 0.001 and three-decimal format.
 * AlarmOutputCalculatedParameter shares this variable id text and adds the allowed ranges.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters
{
    public class AlarmOutputParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter)
    {
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<AlarmOutputParameter>()
                .WithVariableId("Alarm_Output_Signal")
                .WithTitle("Alarm output signal")
                .WithNumberFormat(NumberFormat.ThreeDecimal)
                .WithFactor(0.001);
        }
    }
}
