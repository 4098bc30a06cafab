/*
 * Wraps the long device value for the production year, read under the variable id
 * "ProductionYear". ProductionDateParameter finds it by type and writes it, unpadded, as the last
 * part of the date string.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

public class ProductionYearParameter : LongParameterDecoratorBase
{
    public ProductionYearParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // The variable id has no space, unlike the title "Production year".
        return new LongParameterBuilder<ProductionYearParameter>()
            .WithVariableId("ProductionYear")
            .WithTitle("Production year");
    }
}
