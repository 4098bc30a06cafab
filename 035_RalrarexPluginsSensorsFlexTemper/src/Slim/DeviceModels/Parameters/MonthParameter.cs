/*
 * Wraps the long device variable "ProductionMonth", one of the three raw parts that
 * ProductionDateCalculatedParameter joins into a date string.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters
{
    public class MonthParameter : LongParameterDecoratorBase
    {
        public MonthParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Only the variable id is set, so the parameter has no title or limits of its own.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<MonthParameter>()
                .WithVariableId("ProductionMonth");
        }
    }
}
