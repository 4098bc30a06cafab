/*
 * Gives the long device parameter with variable id "AD_Value" its own decorator type, which is
 * created through the static builder below.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters
{
    public class ADValueParameter : LongParameterDecoratorBase
    {
        public ADValueParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Each call returns a new builder that sets only the variable id, so no title, unit,
        /// limits or number format are configured here.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<ADValueParameter>()
                .WithVariableId("AD_Value");
        }
    }
}
