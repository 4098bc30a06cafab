/*
 * Wraps a long parameter for the day part of the production date, read from the device variable
 * "ProductionDay". ProductionDateCalculatedParameter lists it as a source and formats its Value as
 * two digits.
 */
namespace Ralrarex.Plugins.Sensors.DFON.Parameters;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

public class ProductionDateDayParameter : LongParameterDecoratorBase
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
