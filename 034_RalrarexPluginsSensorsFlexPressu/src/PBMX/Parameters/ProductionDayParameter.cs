/*
 * Wraps the long device value for the production day, read under the variable id "ProductionDay".
 * ProductionDateParameter finds it by type and uses it as the first, zero-padded part of the date.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

public class ProductionDayParameter : LongParameterDecoratorBase
{
    public ProductionDayParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // The variable id has no space, unlike the title "Production day".
        return new LongParameterBuilder<ProductionDayParameter>()
            .WithVariableId("ProductionDay")
            .WithTitle("Production day");
    }
}
