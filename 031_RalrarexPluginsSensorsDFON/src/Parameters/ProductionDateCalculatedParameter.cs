/*
 * Builds a production-date string from three separate device parameters. The builder registers the
 * year, month and day parameters as sources. The constructor installs CalcScaledValueFunc as the
 * wrapped parameter's value callback, and that method reads those sources and formats them.
 */
namespace Ralrarex.Plugins.Sensors.DFON.Parameters;

using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

public class ProductionDateCalculatedParameter : CalculatedStringParameterDecoratorBase, IProductionDateParameter
{
    public ProductionDateCalculatedParameter(CalculatedStringParameter parameter)
        : base(parameter)
    {
        parameter.CalcValueFunc = this.CalcScaledValueFunc;
    }
    
    /// <summary>
    /// The collection argument is ignored; all three values come from this decorator's registered
    /// source parameters.
    /// </summary>
    private string CalcScaledValueFunc(ICollection<IDeviceParameter> arg)
    {
        var year = this.GetSourceParameter<ProductionDateYearParameter>().Value;
        var month = this.GetSourceParameter<ProductionDateMonthParameter>().Value;
        var day = this.GetSourceParameter<ProductionDateDayParameter>().Value;

        // D2 zero-pads day and month to two digits and D4 pads the year to four, so day 7, month 9
        // and year 123 give "07.09.0123".
        return $"{day:D2}.{month:D2}.{year:D4}";
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new CalculatedStringParameterBuilder<ProductionDateCalculatedParameter>()
            .WithSourceParameter<ProductionDateYearParameter>()
            .WithSourceParameter<ProductionDateMonthParameter>()
            .WithSourceParameter<ProductionDateDayParameter>()
            .WithTitle("Production date");
    }
}
