/*
 * Gives a boolean device parameter its own type, plus a builder that binds it to the
 * "EnableWireBreakDetection" variable under a readable title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters
{
    public class RtdEnableWireBreakParameter : BooleanParameterDecoratorBase, IRtdEnableWireBreakParameter
    {
        /// <summary>
        /// Passes the wrapped boolean parameter straight to the base, with no checks of its own.
        /// </summary>
        public RtdEnableWireBreakParameter(BooleanParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder() 
        {
            // Unlike the float correction parameters, this builder sets no number format, only a
            // variable ID and a title. Its type argument ties both to this decorator class.
            return new BoolParameterBuilder<RtdEnableWireBreakParameter>()
                .WithVariableId("EnableWireBreakDetection")
                .WithTitle("Enable wire break detection");
        }
    }
}
