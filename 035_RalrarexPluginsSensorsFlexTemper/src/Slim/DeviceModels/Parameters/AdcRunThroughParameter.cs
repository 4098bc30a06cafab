/*
 * Gives the long device parameter with variable id "ADC_Run_Through" its own decorator type, which
 * is created through the static builder below.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters
{
    public class AdcRunThroughParameter : LongParameterDecoratorBase
    {
        public AdcRunThroughParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Each call returns a new builder that sets only the variable id, so no title, unit,
        /// limits or number format are configured here.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<AdcRunThroughParameter>()
                .WithVariableId("ADC_Run_Through");
        }
    }
}
