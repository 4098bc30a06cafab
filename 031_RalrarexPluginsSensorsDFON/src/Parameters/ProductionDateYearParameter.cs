/*
 * Wraps a long value as its own parameter type, and its builder binds that value to the
 * "ProductionYear" variable under the title "Year". No states or sub-index are set, so the value
 * stays a plain number.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;


namespace Ralrarex.Plugins.Sensors.DFON.Parameters
{
    public class ProductionDateYearParameter : LongParameterDecoratorBase
    {
        /// <summary>
        /// The constructor only hands the wrapped LongParameter to the base class and adds no
        /// behaviour.
        /// </summary>
        public ProductionDateYearParameter(LongParameter parameter) : base(parameter) { }

        public static IDeviceParameterBuilder GetBuilder() =>
            new LongParameterBuilder<ProductionDateYearParameter>()
                .WithTitle("Year")
                .WithVariableId("ProductionYear");
    }
}
