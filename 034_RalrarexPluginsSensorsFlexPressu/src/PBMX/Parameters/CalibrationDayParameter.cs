/*
 * Wraps the long parameter that holds the calibration day under the variable id and title
 * "Calibration day". CalibrationDateParameter finds it by type and pads its value to two digits in
 * the date text.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

public class CalibrationDayParameter : LongParameterDecoratorBase
{
    public CalibrationDayParameter(Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long.LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<CalibrationDayParameter>()
            .WithVariableId("Calibration day")
            .WithTitle("Calibration day");
    }
}
