/*
 * Wraps the long device value for the production month, read under the variable id
 * "ProductionMonth". ProductionDateParameter finds it by type and uses it as the padded middle
 * part of the date string.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

public class ProductionMonthParameter : LongParameterDecoratorBase
{
    public ProductionMonthParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // The variable id has no space, unlike the title "Production month".
        return new LongParameterBuilder<ProductionMonthParameter>()
            .WithVariableId("ProductionMonth")
            .WithTitle("Production month");
    }
}
