/*
 * Wraps a long device parameter for the production year and supplies a builder titled Year with
 * the variable id ProductionYear.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;
/// <summary>
/// ProductionDateCalculatedParameter reads this value as the year in both of its branches, the
/// combined one and the separate one.
/// </summary>
public class ProductionDateYearParameter : LongParameterDecoratorBase, IProductionDateYearParameter
{
    public ProductionDateYearParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<ProductionDateYearParameter>()
            .WithTitle("Year")
            .WithVariableId("ProductionYear");
    }
}
