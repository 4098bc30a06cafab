/*
 * Joins the production day, month and year parameters into one display string. The parts are found
 * by type in the argument collection passed to the calculation. The string is empty unless all
 * three have a value.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

public class ProductionDateParameter : CalculatedStringParameterDecoratorBase
{
    public ProductionDateParameter(CalculatedStringParameter parameter) : base(parameter)
    {
        parameter.CalcValueFunc = CalcValueFunc;
    }

    /// <summary>
    /// Each part is taken as the first matching item in the collection; a missing part gives null.
    /// </summary>
    private string CalcValueFunc(ICollection<IDeviceParameter> arg)
    {
        var day = arg.FirstOrDefault(p => p is ProductionDayParameter) as ProductionDayParameter;
        var year = arg.FirstOrDefault(p => p is ProductionYearParameter) as ProductionYearParameter;
        var month = arg.FirstOrDefault(p => p is ProductionMonthParameter) as ProductionMonthParameter;
        // If any of the three parts, or its value, is missing, the method returns an empty string
        // rather than a partial date.
        if (day?.Value != null && (month?.Value != null && year?.Value != null))
        {
            // Day and month are padded to two digits, so 5 and 3 become "05" and "03". The year is
            // written as stored, with no padding.
            return $"{day.Value:00}.{month.Value:00}.{year.Value}";
        }

        return string.Empty;
    }
    
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new CalculatedStringParameterBuilder<ProductionDateParameter>()
            .WithVariableId("Production date")
            .WithTitle("Production date");
    }
}
