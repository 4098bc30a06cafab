/*
 * Wraps the raw long pressure read from the device. ActualPressureCalculatedParameter reads it as
 * a source, and PressureValueSignal uses the same variable id text as its id.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters
{
    public class ActualPressureParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter)
    {
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<ActualPressureParameter>()
                .WithVariableId("Actual pressure value (calculated)")
                .WithTitle("Pressure");
        }
    }
}
