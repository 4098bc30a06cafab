/*
 * Wraps the long device variable "User min current". It holds the raw minimum output current,
 * which both output-current limit parameters read and write in steps of 0.0035 mA per count.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters
{
    public class MinCurrentParameter : LongParameterDecoratorBase
    {
        public MinCurrentParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Registers the wrapper type with its variable id; no title or limits are set here.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<MinCurrentParameter>()
                .WithVariableId("User min current");
        }
    }
}
