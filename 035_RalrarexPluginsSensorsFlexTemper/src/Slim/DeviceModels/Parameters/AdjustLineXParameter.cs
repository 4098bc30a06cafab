/*
 * Gives the long device parameter with variable id "AdjustLineX" its own type.
 * AdjustLineXCalculatedParameter computes and writes its value.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters
{
    public class AdjustLineXParameter : LongParameterDecoratorBase
    {
        public AdjustLineXParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Only the variable id is set, so no title, unit, limits or number format are configured
        /// here.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<AdjustLineXParameter>()
                .WithVariableId("AdjustLineX");
        }
    }
}
