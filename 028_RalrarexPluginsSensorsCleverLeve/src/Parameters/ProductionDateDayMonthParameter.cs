/*
 * Wraps a long device parameter that holds the production day and month as one number. It also
 * supplies a builder titled "Day and Month" with the variable id "Production Month + Day".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

/// <summary>
/// When a source of this type is present, ProductionDateCalculatedParameter takes the month from
/// value / 100 and the day from value % 100.
/// </summary>
public class ProductionDateDayMonthParameter : LongParameterDecoratorBase, IProductionDateDayMonthParameter
{
    public ProductionDateDayMonthParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<ProductionDateDayMonthParameter>()
            .WithTitle("Day and Month")
            .WithVariableId("Production Month + Day");
    }
}
