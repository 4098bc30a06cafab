/*
 * Wraps a long device parameter for the production day and supplies a builder titled Day with the
 * variable id ProductionDay.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

/// <summary>
/// ProductionDateCalculatedParameter reads this value as the day only when no combined
/// day-and-month source is present.
/// </summary>
public class ProductionDateDayParameter : LongParameterDecoratorBase, IProductionDateDayParameter
{
    public ProductionDateDayParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<ProductionDateDayParameter>()
            .WithTitle("Day")
            .WithVariableId("ProductionDay");
    }
}
