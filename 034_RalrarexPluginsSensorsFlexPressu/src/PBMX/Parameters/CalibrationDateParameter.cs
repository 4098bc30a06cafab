/*
 * Computes the calibration date as text from the separate day, month and year parameters. The
 * constructor installs CalcValueFunc on the wrapped CalculatedStringParameter, so the date is
 * derived from the parameter collection passed in rather than stored.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

public class CalibrationDateParameter : Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String.CalculatedStringParameterDecoratorBase
{
    public CalibrationDateParameter(CalculatedStringParameter parameter) : base(parameter)
    {
        parameter.CalcValueFunc = CalcValueFunc;
    }

    /// <summary>
    /// Each part is found by its type with FirstOrDefault, so the first match wins. If any part is
    /// absent or has no value, the result is empty. Day and month are padded to two digits and the
    /// year is printed as is, so day 7 and month 9 give "07.09." followed by the year.
    /// </summary>
    private string CalcValueFunc(ICollection<IDeviceParameter> arg)
    {
        var day = arg.FirstOrDefault(p => p is CalibrationDayParameter) as CalibrationDayParameter;
        var year = arg.FirstOrDefault(p => p is CalibrationYearParameter) as CalibrationYearParameter;
        var mouth = arg.FirstOrDefault(p => p is CalibrationMonthParameter) as CalibrationMonthParameter;

        if (day?.Value is null || mouth?.Value is null || year?.Value is null)
        {
            return string.Empty;
        }

        return $"{day.Value:00}.{mouth.Value:00}.{year.Value}";
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new CalculatedStringParameterBuilder<CalibrationDateParameter>()
            .WithVariableId("Calibration date")
            .WithTitle("Calibration date");
    }
}
