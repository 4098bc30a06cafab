/*
 * Wraps the long device variable "UserOffset", the raw sensor offset in sign-magnitude counts that
 * SensorOffsetCalculatedParameter reads and writes. Its title marks it as the raw form.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters
{
    public class SensorOffsetParameter : LongParameterDecoratorBase
    {
        public SensorOffsetParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Only the id and title are set here; the unit, limiter and number format for the offset
        /// are set on the calculated parameter.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<SensorOffsetParameter>()
                .WithVariableId("UserOffset")
                .WithTitle("Sensor Offset (raw)");
        }
    }
}
