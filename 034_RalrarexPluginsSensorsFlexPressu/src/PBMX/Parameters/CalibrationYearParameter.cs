/*
 * Wraps the long parameter that holds the calibration year under the variable id and title
 * "Calibration year". CalibrationDateParameter finds it by type and appends its value unpadded
 * after the day and month.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

public class CalibrationYearParameter : LongParameterDecoratorBase
{
    public CalibrationYearParameter(Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long.LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<CalibrationYearParameter>()
            .WithVariableId("Calibration year")
            .WithTitle("Calibration year");
    }
}
