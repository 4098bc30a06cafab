/*
 * Builds a display string for a production date out of other date parameters. The constructor
 * installs CalcScaledValueFunc as the wrapped calculated parameter's value function, so the date
 * text is produced whenever that parameter computes its value. Which sources are read depends on
 * whether a combined day-and-month parameter is among the source parameters.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using System.Collections.Generic;
using System.Linq;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public class ProductionDateCalculatedParameter : CalculatedStringParameterDecoratorBase, IProductionDateParameter
{
    public ProductionDateCalculatedParameter(CalculatedStringParameter parameter)
        : base(parameter)
    {
        parameter.CalcValueFunc = CalcScaledValueFunc;
    }

    private string CalcScaledValueFunc(ICollection<IDeviceParameter> parameters)
    {
        bool separed = SourceParameters.Any(x => x is ProductionDateDayMonthParameter); 

        if (separed)
        {
            var year = GetSourceParameter<ProductionDateYearParameter>().Value;
            var dayMonth = GetSourceParameter<ProductionDateDayMonthParameter>().Value;
            // Integer division and remainder split the combined number: 1207 gives month 12 and
            // day 7, so the text is "12.7." followed by the year, with no zero padding.
            var month = dayMonth / 100;
            var day = dayMonth % 100;

            return $"{month}.{day}.{year}";
        }
        else
        {
            // Without a combined source, year, day and month come from three separate parameters.
            // The day is written first, so day 5 and month 3 give "5.3." followed by the year.
            var year = GetSourceParameter<ProductionDateYearParameter>().Value;
            var day = GetSourceParameter<ProductionDateDayParameter>().Value;
            var month = GetSourceParameter<ProductionDateMonthParameter>().Value;

            return $"{day}.{month}.{year}";
        }
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new CalculatedStringParameterBuilder<ProductionDateCalculatedParameter>()
            .WithTitle("Date");
    }
}
