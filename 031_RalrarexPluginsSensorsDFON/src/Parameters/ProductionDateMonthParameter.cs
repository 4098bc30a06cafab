/*
 * Wraps a long value as its own parameter type, and its builder binds that value to the
 * "ProductionMonth" variable under the title "Month". No states or sub-index are set, so the value
 * stays a plain number.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;


namespace Ralrarex.Plugins.Sensors.DFON.Parameters
{
    public class ProductionDateMonthParameter : LongParameterDecoratorBase
    {
        /// <summary>
        /// The constructor only hands the wrapped LongParameter to the base class and adds no
        /// behaviour.
        /// </summary>
        public ProductionDateMonthParameter(LongParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder() =>
            new LongParameterBuilder<ProductionDateMonthParameter>()
                .WithTitle("Month")
                .WithVariableId("ProductionMonth");
    }
}
