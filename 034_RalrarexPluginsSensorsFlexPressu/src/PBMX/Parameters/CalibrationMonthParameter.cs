/*
 * Wraps the long parameter that holds the calibration month under the variable id and title
 * "Calibration month". CalibrationDateParameter finds it by type and writes it, padded to two
 * digits, between the day and the year.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

public class CalibrationMonthParameter : LongParameterDecoratorBase
{
    public CalibrationMonthParameter(Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long.LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<CalibrationMonthParameter>()
            .WithVariableId("Calibration month")
            .WithTitle("Calibration month");
    }
}
